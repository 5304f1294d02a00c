/*
 * Scans a list of converted files for line comments that carry any of the configured
 * manual-conversion, review or warning markers. Each hit is listed by file, line number and
 * trimmed text. The constructor does all the scanning and reports through noMessages whether
 * anything was found. The list can be saved to a text file, and its columns are sized on load and,
 * once the form has been shown, on every resize.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

class frmRemainingMessages : FormBase
{
	private readonly ListViewColumnSizer columnSizer;
	/// <summary>
	/// Set in OnShown, so OnResize sizes columns only after the form is first shown; before that,
	/// OnLoad does the one sizing pass.
	/// </summary>
	private bool isShown;
	
	private System.ComponentModel.Container components;
	private System.Windows.Forms.ColumnHeader columnHeader1;
	private System.Windows.Forms.ColumnHeader columnHeader2;
	private System.Windows.Forms.ColumnHeader columnHeader3;
	private System.Windows.Forms.ListView lsvMessages;
	private System.Windows.Forms.Button cmdOutputToFile;
	private System.Windows.Forms.Button cmdClose;
	
	public frmRemainingMessages(List<string> files, out bool noMessages)
	{
		InitializeComponent();
		
		columnSizer = new ListViewColumnSizer(lsvMessages, this);
		
		for (int fileIndex = 0; fileIndex < files.Count; fileIndex++)
		{
			string fileText;
			FileHelper.ReadFile(files[fileIndex], out fileText);
			string[] lines = CodeText.SplitLines(fileText);
			for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
			{
				// A line is listed only if it has a line comment token and also any of the three
				// markers. Line numbers are stored 1-based, so a file's first line shows as 1.
				if (CodeText.ContainsToken(lines[lineIndex], 0, Tokens.LineComment, true, true, true))
				{
					//check if it has one of the review markers
					if (TextHelper.IndexOf(lines[lineIndex], Options.Current.ManualConversionMarker) > -1 || TextHelper.IndexOf(lines[lineIndex], Options.Current.ReviewCommentMarker) > -1 || TextHelper.IndexOf(lines[lineIndex], Options.Current.WarningMarker) > -1)
					{
						ListViewItem item = new ListViewItem(files[fileIndex]);
						item.SubItems.Add((lineIndex + 1).ToString());
						// Trailing carriage returns are cut before trimming, so the message column
						// holds only the line's visible text.
						item.SubItems.Add(lines[lineIndex].TrimEnd('\r').Trim());
						
						lsvMessages.Items.Add(item);
					}
				}
			}
		}
		
		// True only when no line in any of the files matched.
		noMessages = lsvMessages.Items.Count == 0;
	}
	
	private void cmdClose_Click(object sender, EventArgs e)
	{
		this.Close();
	}
	
	private void cmdOutputToFile_Click(object sender, EventArgs e)
	{
		string fileName = UiHelper.GetSaveFileName("Save Conversion Messages", "Log Files (*.txt)|*.txt|All Files (*.*)|*.*", ".txt", "", "", this);
		if(fileName.Length > 0)
		{
			string eol = "\r\n";
			string data = "";
			string sep = "--------------------------------------------------------------------------------------";
			
			// Each item becomes three lines labelled with the column header texts, then a dashed
			// separator, all with CRLF ends. Nothing is written if the save dialog returns an
			// empty name.
			string file = lsvMessages.Columns[0].Text;
			string line = lsvMessages.Columns[1].Text;
			string message = lsvMessages.Columns[2].Text;
			foreach (ListViewItem item in lsvMessages.Items)
			{
				data += file + ": " + item.SubItems[0].Text + eol
					+ line + ": " + item.SubItems[1].Text + eol
					+ message + ": " + item.SubItems[2].Text + eol
					+ sep + eol;
			}
			
			FileHelper.WriteFile(fileName, data, System.Text.Encoding.UTF8);
		}
	}
	
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		
		isShown = true;
	}
	
	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		
		if (isShown)
		{
			if (columnSizer != null)
			{
				columnSizer.AdjustColumns();
			}
			this.Invalidate();
		}
	}
	
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		
		if (columnSizer != null)
		{
			columnSizer.AdjustColumns();
		}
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
		this.lsvMessages = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
		this.cmdOutputToFile = new System.Windows.Forms.Button();
		this.cmdClose = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// lsvMessages
		// 
		this.lsvMessages.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top 
							| System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
		this.lsvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
		this.lsvMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvMessages.HideSelection = false;
		this.lsvMessages.Location = new System.Drawing.Point(15, 15);
		this.lsvMessages.MultiSelect = false;
		this.lsvMessages.Name = "lsvMessages";
		this.lsvMessages.Size = new System.Drawing.Size(719, 334);
		this.lsvMessages.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvMessages.TabIndex = 0;
		this.lsvMessages.UseCompatibleStateImageBehavior = false;
		this.lsvMessages.View = System.Windows.Forms.View.Details;
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "File";
		this.columnHeader1.Width = 295;
		// 
		// columnHeader2
		// 
		this.columnHeader2.Text = "Line Number";
		this.columnHeader2.Width = 90;
		// 
		// columnHeader3
		// 
		this.columnHeader3.Text = "Message";
		this.columnHeader3.Width = 325;
		// 
		// cmdOutputToFile
		// 
		this.cmdOutputToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdOutputToFile.Location = new System.Drawing.Point(499, 361);
		this.cmdOutputToFile.Name = "cmdOutputToFile";
		this.cmdOutputToFile.Size = new System.Drawing.Size(140, 32);
		this.cmdOutputToFile.TabIndex = 32;
		this.cmdOutputToFile.Text = "&Output to File...";
		this.cmdOutputToFile.UseVisualStyleBackColor = true;
		this.cmdOutputToFile.Click += new System.EventHandler(this.cmdOutputToFile_Click);
		// 
		// cmdClose
		// 
		this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(644, 361);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(90, 32);
		this.cmdClose.TabIndex = 33;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		// 
		// frmRemainingMessages
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(749, 406);
		this.Controls.Add(this.cmdOutputToFile);
		this.Controls.Add(this.cmdClose);
		this.Controls.Add(this.lsvMessages);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(405, 195);
		this.Name = "frmRemainingMessages";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Remaining Conversion Messages";
		this.ResumeLayout(false);
	}
}
