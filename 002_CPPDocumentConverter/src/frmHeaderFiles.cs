/*
 * Edits the header-file options. The constructor loads radio-button states from
 * Options.Options_Renamed and include folders from UserSettings into a list view. The Add and
 * Delete buttons change only the list view. OK writes the radio states and the folder texts back,
 * and Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

class frmHeaderFiles : Form
{
	public frmHeaderFiles()
	{
		InitializeComponent();
		Text = "Header File Options";

		if (Options.Options_Renamed.PromptForLocationOfMissingHeaderFiles)
		{
			optPromptForLocation.Checked = true;
		}
		else
		{
			optOmitFromConversion.Checked = true;
		}

		// Three radio buttons map onto two flags. The quotes flag is tested first, so it wins if
		// both are set; with neither set, the same-name option is chosen.
		if (Options.Options_Renamed.EmbedAllNonSystemHeaderFilesInQuotes)
		{
			optEmbedAllNonSystemHeaderFilesInQuotes.Checked = true;
		}
		else if (Options.Options_Renamed.EmbedAllNonSystemHeaderFiles)
		{
			optEmbedAllNonSystemHeaderFiles.Checked = true;
		}
		else
		{
			optEmbedOnlyHeaderFilesWithSameName.Checked = true;
		}

		// The header is hidden, so the single column is stretched to the full client width.
		lsvFolders.Columns[0].Width = lsvFolders.ClientSize.Width;

		foreach (string includeDirectory in UserSettings.IncludeDirectories)
		{
			ListViewItem listViewItem = new ListViewItem(includeDirectory);

			lsvFolders.Items.Add(listViewItem);
		}
		// Nothing is selected at start, so Delete begins disabled.
		AdjustDeleteButtonStatus();
	}

	private void AdjustDeleteButtonStatus()
	{
		cmdDeleteIncludeFolder.Enabled = lsvFolders.SelectedItems.Count == 1;
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Shared.ShowHelp("header-file-options");
		e.Cancel = true;
	}

	private void cmdAddFolder_Click(object sender, EventArgs e)
	{
		// A zero-length result adds nothing. A chosen folder also becomes the starting path for
		// the next browse.
		string directoryPath = Shared.GetDirectoryViaFolderBrowser("Select the include folder", LastPaths.LastTargetPath, false, this);

		if (directoryPath.Length > 0)
		{
			lsvFolders.Items.Add(new ListViewItem(directoryPath));
			LastPaths.LastTargetPath = directoryPath;
		}
		AdjustDeleteButtonStatus();
	}

	private void cmdDelete_Click(object sender, EventArgs e)
	{
		// MultiSelect is off, so SelectedIndices[0] is the one selected row.
		if (lsvFolders.SelectedItems.Count == 1)
		{
			lsvFolders.Items.RemoveAt(lsvFolders.SelectedIndices[0]);
			AdjustDeleteButtonStatus();
		}
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		Options.Options_Renamed.PromptForLocationOfMissingHeaderFiles = optPromptForLocation.Checked;

		// With the same-name option checked, both flags become false, which the constructor reads
		// back as that option.
		Options.Options_Renamed.EmbedAllNonSystemHeaderFilesInQuotes = optEmbedAllNonSystemHeaderFilesInQuotes.Checked;
		Options.Options_Renamed.EmbedAllNonSystemHeaderFiles = optEmbedAllNonSystemHeaderFiles.Checked;

		List<string> includeDirectories = new List<string>();
		// Folders are saved in the list view's ascending sorted order, not in the order they were
		// added.
		for (int i = 0; i < lsvFolders.Items.Count; i++)
		{
			includeDirectories.Add(lsvFolders.Items[i].Text);
		}
		UserSettings.SetIncludeDirectories(includeDirectories);

		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void lsvFolders_SelectedIndexChanged(object sender, EventArgs e)
	{
		AdjustDeleteButtonStatus();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.Label lblAdditionalIncludeFolders;
	internal System.Windows.Forms.Button cmdCancel;
	internal System.Windows.Forms.Button cmdOK;
	internal System.Windows.Forms.Panel panel1;
	internal System.Windows.Forms.GroupBox GroupBox2;
	internal System.Windows.Forms.RadioButton optEmbedAllNonSystemHeaderFilesInQuotes;
	internal System.Windows.Forms.RadioButton optEmbedAllNonSystemHeaderFiles;
	internal System.Windows.Forms.RadioButton optEmbedOnlyHeaderFilesWithSameName;
	internal System.Windows.Forms.GroupBox GroupBox1;
	internal System.Windows.Forms.RadioButton optOmitFromConversion;
	internal System.Windows.Forms.RadioButton optPromptForLocation;
	private System.Windows.Forms.ListView withEventsField_lsvFolders;
	/// <summary>
	/// The setter moves the SelectedIndexChanged handler to whatever ListView is assigned. The
	/// handler is attached only here, when InitializeComponent assigns the list view.
	/// </summary>
	internal System.Windows.Forms.ListView lsvFolders
	{
		get { return withEventsField_lsvFolders; }
		set
		{
			if (withEventsField_lsvFolders != null)
			{
				withEventsField_lsvFolders.SelectedIndexChanged -= lsvFolders_SelectedIndexChanged;
			}
			withEventsField_lsvFolders = value;
			if (withEventsField_lsvFolders != null)
			{
				withEventsField_lsvFolders.SelectedIndexChanged += lsvFolders_SelectedIndexChanged;
			}
		}
	}
	internal System.Windows.Forms.ColumnHeader ColumnHeader1;
	internal System.Windows.Forms.Button cmdDeleteIncludeFolder;
	internal System.Windows.Forms.Button cmdAddIncludeFolder;
	private void InitializeComponent()
	{
		cmdCancel = new Button();
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		cmdOK = new Button();
		cmdOK.Click += new EventHandler(cmdOK_Click);
		panel1 = new Panel();
		GroupBox2 = new GroupBox();
		optEmbedAllNonSystemHeaderFilesInQuotes = new RadioButton
			();
		optEmbedAllNonSystemHeaderFiles = new RadioButton
			();
		optEmbedOnlyHeaderFilesWithSameName = new RadioButton
			();
		GroupBox1 = new GroupBox();
		optOmitFromConversion = new RadioButton();
		optPromptForLocation = new RadioButton();
		lsvFolders = new ListView();
		ColumnHeader1 = new ColumnHeader
			();
		lblAdditionalIncludeFolders = new Label();
		cmdDeleteIncludeFolder = new Button();
		cmdDeleteIncludeFolder.Click += new EventHandler(cmdDelete_Click);
		cmdAddIncludeFolder = new Button();
		cmdAddIncludeFolder.Click += new EventHandler(cmdAddFolder_Click);
		panel1.SuspendLayout();
		GroupBox2.SuspendLayout();
		GroupBox1.SuspendLayout();
		SuspendLayout();
		//
		//cmdCancel
		//
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(541, 442);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 11;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		//
		//cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(436, 442);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 10;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		//
		//panel1
		//
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = BorderStyle.FixedSingle;
		panel1.Controls.Add(GroupBox2);
		panel1.Controls.Add(GroupBox1);
		panel1.Controls.Add(lsvFolders);
		panel1.Controls.Add(lblAdditionalIncludeFolders);
		panel1.Controls.Add(cmdDeleteIncludeFolder);
		panel1.Controls.Add(cmdAddIncludeFolder);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel3";
		panel1.Size = new System.Drawing.Size(626, 416);
		panel1.TabIndex = 0;
		//
		//GroupBox2
		//
		GroupBox2.Controls.Add(optEmbedAllNonSystemHeaderFilesInQuotes);
		GroupBox2.Controls.Add(optEmbedAllNonSystemHeaderFiles);
		GroupBox2.Controls.Add(optEmbedOnlyHeaderFilesWithSameName);
		GroupBox2.Location = new System.Drawing.Point(12, 90);
		GroupBox2.Name = "groupBox2";
		GroupBox2.Size = new System.Drawing.Size(600, 115);
		GroupBox2.TabIndex = 1;
		GroupBox2.TabStop = false;
		GroupBox2.Text = "Embedding of header files";
		//
		//optEmbedAllNonSystemHeaderFilesInQuotes
		//
		optEmbedAllNonSystemHeaderFilesInQuotes.Location = new System.Drawing.Point(30, 55);
		optEmbedAllNonSystemHeaderFilesInQuotes.Name = "optEmbedAllNonSystemHeaderFilesInQuotes";
		optEmbedAllNonSystemHeaderFilesInQuotes.Size = new System.Drawing.Size(503, 24);
		optEmbedAllNonSystemHeaderFilesInQuotes.TabIndex = 1;
		optEmbedAllNonSystemHeaderFilesInQuotes.Text = "Embed all non-system header files specified in quotes";
		optEmbedAllNonSystemHeaderFilesInQuotes.UseVisualStyleBackColor = true;
		//
		//optEmbedAllNonSystemHeaderFiles
		//
		optEmbedAllNonSystemHeaderFiles.Location = new System.Drawing.Point(30, 80);
		optEmbedAllNonSystemHeaderFiles.Name = "optEmbedAllNonSystemHeaderFiles";
		optEmbedAllNonSystemHeaderFiles.Size = new System.Drawing.Size(563, 24);
		optEmbedAllNonSystemHeaderFiles.TabIndex = 2;
		optEmbedAllNonSystemHeaderFiles.Text = "Embed all non-system header files (in quotes or angle brackets)";
		optEmbedAllNonSystemHeaderFiles.UseVisualStyleBackColor = true;
		//
		//optEmbedOnlyHeaderFilesWithSameName
		//
		optEmbedOnlyHeaderFilesWithSameName.Location = new System.Drawing.Point(30, 30);
		optEmbedOnlyHeaderFilesWithSameName.Name = "optEmbedOnlyHeaderFilesWithSameName";
		optEmbedOnlyHeaderFilesWithSameName.Size = new System.Drawing.Size(563, 24);
		optEmbedOnlyHeaderFilesWithSameName.TabIndex = 0;
		optEmbedOnlyHeaderFilesWithSameName.Text = "Embed only headers with the same primary name as the .cpp file";
		optEmbedOnlyHeaderFilesWithSameName.UseVisualStyleBackColor = true;
		//
		//GroupBox1
		//
		GroupBox1.Controls.Add(optOmitFromConversion);
		GroupBox1.Controls.Add(optPromptForLocation);
		GroupBox1.Location = new System.Drawing.Point(12, 12);
		GroupBox1.Name = "groupBox1";
		GroupBox1.Size = new System.Drawing.Size(502, 65);
		GroupBox1.TabIndex = 0;
		GroupBox1.TabStop = false;
		GroupBox1.Text = "Missing header files";
		//
		//optOmitFromConversion
		//
		optOmitFromConversion.Location = new System.Drawing.Point(255, 30);
		optOmitFromConversion.Name = "optOmitFromConversion";
		optOmitFromConversion.Size = new System.Drawing.Size(241, 24);
		optOmitFromConversion.TabIndex = 1;
		optOmitFromConversion.Text = "Omit from conversion";
		optOmitFromConversion.UseVisualStyleBackColor = true;
		//
		//optPromptForLocation
		//
		optPromptForLocation.Location = new System.Drawing.Point(30, 30);
		optPromptForLocation.Name = "optPromptForLocation";
		optPromptForLocation.Size = new System.Drawing.Size(218, 24);
		optPromptForLocation.TabIndex = 0;
		optPromptForLocation.Text = "Prompt for location";
		optPromptForLocation.UseVisualStyleBackColor = true;
		//
		//lsvFolders
		//
		lsvFolders.Columns.AddRange(new ColumnHeader[] {ColumnHeader1});
		lsvFolders.FullRowSelect = true;
		lsvFolders.HeaderStyle = ColumnHeaderStyle.None;
		lsvFolders.Location = new System.Drawing.Point(12, 243);
		lsvFolders.MultiSelect = false;
		lsvFolders.Name = "lsvFolders";
		lsvFolders.Size = new System.Drawing.Size(600, 121);
		lsvFolders.Sorting = SortOrder.Ascending;
		lsvFolders.TabIndex = 13;
		lsvFolders.UseCompatibleStateImageBehavior = false;
		lsvFolders.View = View.Details;
		//
		//ColumnHeader1
		//
		ColumnHeader1.Width = 200;
		//
		//lblAdditionalIncludeFolders
		//
		lblAdditionalIncludeFolders.Location = new System.Drawing.Point(12, 218);
		lblAdditionalIncludeFolders.Name = "lblAdditionalIncludeFolders";
		lblAdditionalIncludeFolders.Size = new System.Drawing.Size(324, 20);
		lblAdditionalIncludeFolders.TabIndex = 12;
		lblAdditionalIncludeFolders.Text = "Additional C++ #include folders";
		//
		//cmdDeleteIncludeFolder
		//
		cmdDeleteIncludeFolder.Location = new System.Drawing.Point(115, 370);
		cmdDeleteIncludeFolder.Name = "cmdDeleteIncludeFolder";
		cmdDeleteIncludeFolder.Size = new System.Drawing.Size(100, 32);
		cmdDeleteIncludeFolder.TabIndex = 15;
		cmdDeleteIncludeFolder.Text = "&Delete";
		cmdDeleteIncludeFolder.UseVisualStyleBackColor = true;
		//
		//cmdAddIncludeFolder
		//
		cmdAddIncludeFolder.Location = new System.Drawing.Point(11, 370);
		cmdAddIncludeFolder.Name = "cmdAddIncludeFolder";
		cmdAddIncludeFolder.Size = new System.Drawing.Size(100, 32);
		cmdAddIncludeFolder.TabIndex = 14;
		cmdAddIncludeFolder.Text = "&Add...";
		cmdAddIncludeFolder.UseVisualStyleBackColor = true;
		//
		//frmHeaderFiles
		//
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		AutoScaleMode = AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(655, 487);
		Controls.Add(panel1);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(650, 450);
		Name = "frmHeaderFiles";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		GroupBox2.ResumeLayout(false);
		GroupBox1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
