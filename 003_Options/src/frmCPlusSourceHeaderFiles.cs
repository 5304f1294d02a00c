/*
 * Edits the header-file options: how missing headers are handled, which headers are embedded, and
 * the additional #include folders. The constructor loads the radio buttons from Options.Current
 * and the folder list from TorbeLio.IncludeFolders. Add and Delete change only the list view, and
 * OK writes the radio states and every listed folder back. Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmCPlusSourceHeaderFiles : frmFormBase
{
	private IContainer components;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel3;
	private ListView lsvFolders;
	private ColumnHeader columnHeader1;
	private Label lblAdditionalIncludeFolders;
	private Button cmdDeleteIncludeFolder;
	private Button cmdAddIncludeFolder;
	private GroupBox groupBox2;
	private RadioButton optEmbedAllNonSystemHeaderFilesInQuotes;
	private RadioButton optEmbedAllNonSystemHeaderFiles;
	private RadioButton optEmbedOnlyHeaderFilesWithSameName;
	private GroupBox groupBox1;
	private RadioButton optOmitFromConversion;
	private RadioButton optPromptForLocation;

	public frmCPlusSourceHeaderFiles()
	{
		InitializeComponent();
		Text = "Header File Options";
		// When the flag is false, the "omit" option is checked, so exactly one of the two
		// missing-header radios starts selected.
		if (Options.Current.bMissingHeaderPromtForLocation)
		{
			optPromptForLocation.Checked = true;
		}
		else
		{
			optOmitFromConversion.Checked = true;
		}
		// The quotes option wins when both embed flags are set, and the same-name option is chosen
		// when neither is set.
		if (Options.Current.bEmbedAllNonSystemHeaderFilesInQuotes)
		{
			optEmbedAllNonSystemHeaderFilesInQuotes.Checked = true;
		}
		else if (Options.Current.bEmbedAllNonSystemHeaderFiles)
		{
			optEmbedAllNonSystemHeaderFiles.Checked = true;
		}
		else
		{
			optEmbedOnlyHeaderFilesWithSameName.Checked = true;
		}
		// The single header-less column is stretched to the list's client width so folder paths
		// can use the full row.
		lsvFolders.Columns[0].Width = lsvFolders.ClientSize.Width;
		foreach (string includeFolder in TorbeLio.IncludeFolders)
		{
			ListViewItem item = new ListViewItem(includeFolder);
			lsvFolders.Items.Add(item);
		}
		SetButtons();
	}

	private void SetButtons()
	{
		cmdDeleteIncludeFolder.Enabled = lsvFolders.SelectedItems.Count == 1;
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Common.GetHelpTopic("header-file-options");
		e.Cancel = true;
	}

	private void cmdAddIncludeFolder_Click(object sender, System.EventArgs e)
	{
		string text = Common.SelectFolder("Select the include folder", Globals.sLastFolderSelected, bAllowMakeNewFolder: false, this);
		// An empty path from SelectFolder means nothing was picked, so the list and the remembered
		// folder stay unchanged.
		if (text.Length > 0)
		{
			lsvFolders.Items.Add(new ListViewItem(text));
			Globals.sLastFolderSelected = text;
		}
		SetButtons();
	}

	private void cmdDeleteIncludeFolder_Click(object sender, System.EventArgs e)
	{
		if (lsvFolders.SelectedItems.Count == 1)
		{
			// MultiSelect is off, so index 0 is the only selected row.
			lsvFolders.Items.RemoveAt(lsvFolders.SelectedIndices[0]);
			SetButtons();
		}
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		Options.Current.bMissingHeaderPromtForLocation = optPromptForLocation.Checked;
		// The embed radios share one group, so at most one of these two flags is written as true;
		// both false means same-name embedding.
		Options.Current.bEmbedAllNonSystemHeaderFilesInQuotes = optEmbedAllNonSystemHeaderFilesInQuotes.Checked;
		Options.Current.bEmbedAllNonSystemHeaderFiles = optEmbedAllNonSystemHeaderFiles.Checked;
		List<string> sValues = new List<string>();
		// Folders are saved in list-view order. That order is ascending because the list view
		// sorts its items, not the order in which they were added.
		for (int i = 0; i < lsvFolders.Items.Count; i++)
		{
			sValues.Add(lsvFolders.Items[i].Text);
		}
		TorbeLio.IncludeFolders = sValues;
		base.DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void lsvFolders_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		SetButtons();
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
		cmdCancel = new Button();
		cmdOK = new Button();
		panel3 = new Panel();
		groupBox2 = new GroupBox();
		optEmbedAllNonSystemHeaderFilesInQuotes = new RadioButton();
		optEmbedAllNonSystemHeaderFiles = new RadioButton();
		optEmbedOnlyHeaderFilesWithSameName = new RadioButton();
		groupBox1 = new GroupBox();
		optOmitFromConversion = new RadioButton();
		optPromptForLocation = new RadioButton();
		lsvFolders = new ListView();
		columnHeader1 = new ColumnHeader();
		lblAdditionalIncludeFolders = new Label();
		cmdDeleteIncludeFolder = new Button();
		cmdAddIncludeFolder = new Button();
		panel3.SuspendLayout();
		groupBox2.SuspendLayout();
		groupBox1.SuspendLayout();
		SuspendLayout();
		// 
		// cmdCancel
		// 
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new Point(551, 442);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new Size(90, 32);
		cmdCancel.TabIndex = 11;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		// 
		// cmdOK
		// 
		cmdOK.Location = new Point(456, 442);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new Size(90, 32);
		cmdOK.TabIndex = 10;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new EventHandler(cmdOK_Click);
		// 
		// panel3
		// 
		panel3.BackColor = SystemColors.Window;
		panel3.BorderStyle = BorderStyle.FixedSingle;
		panel3.Controls.Add(groupBox2);
		panel3.Controls.Add(groupBox1);
		panel3.Controls.Add(lsvFolders);
		panel3.Controls.Add(lblAdditionalIncludeFolders);
		panel3.Controls.Add(cmdDeleteIncludeFolder);
		panel3.Controls.Add(cmdAddIncludeFolder);
		panel3.Location = new Point(15, 15);
		panel3.Name = "panel3";
		panel3.Size = new Size(626, 416);
		panel3.TabIndex = 0;
		// 
		// groupBox2
		// 
		groupBox2.Controls.Add(optEmbedAllNonSystemHeaderFilesInQuotes);
		groupBox2.Controls.Add(optEmbedAllNonSystemHeaderFiles);
		groupBox2.Controls.Add(optEmbedOnlyHeaderFilesWithSameName);
		groupBox2.Location = new Point(12, 90);
		groupBox2.Name = "groupBox2";
		groupBox2.Size = new Size(600, 115);
		groupBox2.TabIndex = 1;
		groupBox2.TabStop = false;
		groupBox2.Text = "Embedding of header files";
		// 
		// optEmbedAllNonSystemHeaderFilesInQuotes
		// 
		optEmbedAllNonSystemHeaderFilesInQuotes.Location = new Point(30, 55);
		optEmbedAllNonSystemHeaderFilesInQuotes.Name = "optEmbedAllNonSystemHeaderFilesInQuotes";
		optEmbedAllNonSystemHeaderFilesInQuotes.Size = new Size(503, 24);
		optEmbedAllNonSystemHeaderFilesInQuotes.TabIndex = 1;
		optEmbedAllNonSystemHeaderFilesInQuotes.Text = "Embed all non-system header files specified in quotes";
		optEmbedAllNonSystemHeaderFilesInQuotes.UseVisualStyleBackColor = true;
		// 
		// optEmbedAllNonSystemHeaderFiles
		// 
		optEmbedAllNonSystemHeaderFiles.Location = new Point(30, 80);
		optEmbedAllNonSystemHeaderFiles.Name = "optEmbedAllNonSystemHeaderFiles";
		optEmbedAllNonSystemHeaderFiles.Size = new Size(563, 24);
		optEmbedAllNonSystemHeaderFiles.TabIndex = 2;
		optEmbedAllNonSystemHeaderFiles.Text = "Embed all non-system header files (in quotes or angle brackets)";
		optEmbedAllNonSystemHeaderFiles.UseVisualStyleBackColor = true;
		// 
		// optEmbedOnlyHeaderFilesWithSameName
		// 
		optEmbedOnlyHeaderFilesWithSameName.Location = new Point(30, 30);
		optEmbedOnlyHeaderFilesWithSameName.Name = "optEmbedOnlyHeaderFilesWithSameName";
		optEmbedOnlyHeaderFilesWithSameName.Size = new Size(563, 24);
		optEmbedOnlyHeaderFilesWithSameName.TabIndex = 0;
		optEmbedOnlyHeaderFilesWithSameName.Text = "Embed only headers with the same primary name as the .cpp file";
		optEmbedOnlyHeaderFilesWithSameName.UseVisualStyleBackColor = true;
		// 
		// groupBox1
		// 
		groupBox1.Controls.Add(optOmitFromConversion);
		groupBox1.Controls.Add(optPromptForLocation);
		groupBox1.Location = new Point(12, 12);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new Size(502, 65);
		groupBox1.TabIndex = 0;
		groupBox1.TabStop = false;
		groupBox1.Text = "Missing header files";
		// 
		// optOmitFromConversion
		// 
		optOmitFromConversion.Location = new Point(255, 30);
		optOmitFromConversion.Name = "optOmitFromConversion";
		optOmitFromConversion.Size = new Size(241, 24);
		optOmitFromConversion.TabIndex = 1;
		optOmitFromConversion.Text = "Omit from conversion";
		optOmitFromConversion.UseVisualStyleBackColor = true;
		// 
		// optPromptForLocation
		// 
		optPromptForLocation.Location = new Point(30, 30);
		optPromptForLocation.Name = "optPromptForLocation";
		optPromptForLocation.Size = new Size(218, 24);
		optPromptForLocation.TabIndex = 0;
		optPromptForLocation.Text = "Prompt for location";
		optPromptForLocation.UseVisualStyleBackColor = true;
		// 
		// lsvFolders
		// 
		lsvFolders.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
		lsvFolders.FullRowSelect = true;
		lsvFolders.HeaderStyle = ColumnHeaderStyle.None;
		lsvFolders.HideSelection = false;
		lsvFolders.Location = new Point(12, 243);
		lsvFolders.MultiSelect = false;
		lsvFolders.Name = "lsvFolders";
		lsvFolders.Size = new Size(600, 121);
		lsvFolders.Sorting = SortOrder.Ascending;
		lsvFolders.TabIndex = 13;
		lsvFolders.UseCompatibleStateImageBehavior = false;
		lsvFolders.View = View.Details;
		lsvFolders.SelectedIndexChanged += new EventHandler(lsvFolders_SelectedIndexChanged);
		// 
		// columnHeader1
		// 
		columnHeader1.Width = 200;
		// 
		// lblAdditionalIncludeFolders
		// 
		lblAdditionalIncludeFolders.Location = new Point(12, 218);
		lblAdditionalIncludeFolders.Name = "lblAdditionalIncludeFolders";
		lblAdditionalIncludeFolders.Size = new Size(324, 20);
		lblAdditionalIncludeFolders.TabIndex = 12;
		lblAdditionalIncludeFolders.Text = "Additional C++ #include folders:";
		// 
		// cmdDeleteIncludeFolder
		// 
		cmdDeleteIncludeFolder.Location = new Point(105, 370);
		cmdDeleteIncludeFolder.Name = "cmdDeleteIncludeFolder";
		cmdDeleteIncludeFolder.Size = new Size(90, 32);
		cmdDeleteIncludeFolder.TabIndex = 15;
		cmdDeleteIncludeFolder.Text = "&Delete";
		cmdDeleteIncludeFolder.UseVisualStyleBackColor = true;
		cmdDeleteIncludeFolder.Click += new EventHandler(cmdDeleteIncludeFolder_Click);
		// 
		// cmdAddIncludeFolder
		// 
		cmdAddIncludeFolder.Location = new Point(11, 370);
		cmdAddIncludeFolder.Name = "cmdAddIncludeFolder";
		cmdAddIncludeFolder.Size = new Size(90, 32);
		cmdAddIncludeFolder.TabIndex = 14;
		cmdAddIncludeFolder.Text = "&Add...";
		cmdAddIncludeFolder.UseVisualStyleBackColor = true;
		cmdAddIncludeFolder.Click += new EventHandler(cmdAddIncludeFolder_Click);
		// 
		// frmCPlusSourceHeaderFiles
		// 
		AcceptButton = cmdOK;
		AutoScaleDimensions = new SizeF(120f, 120f);
		AutoScaleMode = AutoScaleMode.Dpi;
		BackColor = SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new Size(655, 487);
		Controls.Add(panel3);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new Size(650, 450);
		Name = "frmCPlusSourceHeaderFiles";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel3.ResumeLayout(false);
		groupBox2.ResumeLayout(false);
		groupBox1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
