/*
 * Shows a dialog with two tree views that split C++ source files into those to convert and those
 * to omit, each tree managed by its own FileTreeHelper. The arrow buttons move the selected node's
 * files from one helper to the other, and a lone .cpp or .c file takes its same-named header
 * along. Continue or Cancel copies both helpers' names into the result fields, which the caller
 * reads through the properties after closing. Layout is suspended in the constructor and resumed
 * in OnClosing, so the two calls stay paired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class frmCPPFileSelection : BaseForm
{
	public frmCPPFileSelection(string title, List<string> filesIncluded, IReadOnlyList<string> filesOmitted)
	{
		InitializeComponent();
		cmdContinue.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdInclude.Anchor = AnchorStyles.Left;
		cmdOmit.Anchor = AnchorStyles.Left;
		panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		trvOmitted.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		trvIncluded.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
		CommonFormMethods.SuspendFormLayout(this);
		
		// Both move buttons stay disabled until a node below the top level is selected in the
		// matching tree.
		cmdOmit.Enabled = false;
		cmdInclude.Enabled = false;

		includedMethods = new FileTreeHelper(trvIncluded, title, filesIncluded);
		omittedMethods = new FileTreeHelper(trvOmitted, title, filesOmitted);
	}
	
	public bool ContinueWithConversion
	{
		get {return continueWithConversionField;}
	}

	public List<string> FilesIncluded
	{
		get {return filesIncludedField;}
	}

	public List<string> FilesToOmit
	{
		get {return filesToOmitField;}
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		continueWithConversionField = false;
		// If every file was omitted, the result lists keep their earlier values, which are empty
		// unless Continue filled them; ContinueWithConversion is false either way.
		if (includedMethods.ItemNames.Count > 0)
		{
			filesIncludedField = includedMethods.ItemNames;
			filesToOmitField = omittedMethods.ItemNames;
		}
		Close();
	}

	private void cmdContinue_Click(object sender, EventArgs e)
	{
		// Refusing an empty included list means a true ContinueWithConversion always comes with at
		// least one included file.
		if (includedMethods.ItemNames.Count == 0)
		{
			MessageBoxFx.ShowError(this, "You have omitted all files from conversion - press 'Cancel' if you would like to cancel the conversion.");
			cmdCancel.Focus();
			return;
		}

		filesIncludedField = includedMethods.ItemNames;
		filesToOmitField = omittedMethods.ItemNames;
		continueWithConversionField = true;
		Close();
	}

	private void cmdInclude_Click(object sender, EventArgs e)
	{
		if (trvOmitted.SelectedNode != null)
		{
			var filesToInclude = new List<string>();
			omittedMethods.GetFiles(trvOmitted.SelectedNode, filesToInclude);
			// The parent is read before the node is removed because the paired header is looked up
			// only among the moved file's siblings in that folder.
			TreeNode folderNode = trvOmitted.SelectedNode.Parent;
			omittedMethods.RemoveSelectedFile(trvOmitted.SelectedNode);
			includedMethods.AddFiles(filesToInclude);
			
			// Pairing runs only when a single file moved, e.g. moving "src/a.cpp" also moves
			// "src/a.h" if it sits in the same folder; moving a whole folder pairs nothing.
			if (filesToInclude.Count == 1)
			{
				string headerFile = GetHeaderFile(filesToInclude[0]);
				if (headerFile.Length > 0)
				{
					TreeNode fileNode = omittedMethods.FindFile(headerFile, folderNode);
					if (fileNode != null)
					{
						omittedMethods.RemoveSelectedFile(fileNode);
						includedMethods.AddFiles(new List<string>{headerFile});
					}
				}
			}
		}
		
		// Clearing the selection keeps the button from acting again on a node that has already
		// moved.
		cmdInclude.Enabled = false;
		trvOmitted.SelectedNode = null;
	}

	private void cmdOmit_Click(object sender, EventArgs e)
	{
		if (trvIncluded.SelectedNode != null)
		{
			var filesToOmit = new List<string>();
			includedMethods.GetFiles(trvIncluded.SelectedNode, filesToOmit);
			TreeNode folderNode = trvIncluded.SelectedNode.Parent;
			includedMethods.RemoveSelectedFile(trvIncluded.SelectedNode);
			omittedMethods.AddFiles(filesToOmit);
			
			// Same steps as cmdInclude_Click with the two trees swapped.
			if (filesToOmit.Count == 1)
			{
				string headerFile = GetHeaderFile(filesToOmit[0]);
				if (headerFile.Length > 0)
				{
					TreeNode fileNode = includedMethods.FindFile(headerFile, folderNode);
					if (fileNode != null)
					{
						includedMethods.RemoveSelectedFile(fileNode);
						omittedMethods.AddFiles(new List<string>{headerFile});
					}
				}
			}
		}
		
		cmdOmit.Enabled = false;
		trvIncluded.SelectedNode = null;
	}
	
	/// <summary>
	/// Swaps a trailing ".cpp" or ".c" for ".h", so "x.cpp" gives "x.h"; any other name yields an
	/// empty string, which callers treat as having no header.
	/// </summary>
	private string GetHeaderFile(string file)
	{
		if (StringHelper.EndsWith(file, ".cpp"))
			return file.Substring(0, file.Length - ".cpp".Length) + ".h";
		
		if (StringHelper.EndsWith(file, ".c"))
			return file.Substring(0, file.Length - ".c".Length) + ".h";
		
		return "";
	}

	private void trvIncluded_AfterSelect(object sender, TreeViewEventArgs e)
	{
		// A top-level node has no parent and cannot be moved.
		cmdOmit.Enabled = e.Node.Parent != null;
	}

	private void trvOmitted_AfterSelect(object sender, TreeViewEventArgs e)
	{
		cmdInclude.Enabled = e.Node.Parent != null;
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		base.OnClosing(e);
		CommonFormMethods.ResumeFormLayout(this);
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
		this.components = new Container();
		var resources = new ComponentResourceManager(typeof(frmCPPFileSelection));
		this.cmdContinue = new Button();
		this.cmdCancel = new Button();
		this.toolTip1 = new ToolTip(this.components);
		this.cmdInclude = new Button();
		this.cmdOmit = new Button();
		this.imageList1 = new ImageList(this.components);
		this.panel1 = new Panel();
		this.trvOmitted = new TreeView();
		this.trvIncluded = new TreeView();
		this.lblFilesOmitted = new Label();
		this.lblFilesIncluded = new Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdContinue
		// 
		this.cmdContinue.Location = new Point(486, 319);
		this.cmdContinue.Name = "cmdContinue";
		this.cmdContinue.Size = new Size(100, 32);
		this.cmdContinue.TabIndex = 6;
		this.cmdContinue.Text = "Continue";
		this.toolTip1.SetToolTip(this.cmdContinue, "Continue with conversion");
		this.cmdContinue.UseVisualStyleBackColor = true;
		this.cmdContinue.Click += new EventHandler(this.cmdContinue_Click);
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(592, 319);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 7;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		// 
		// cmdInclude
		// 
		this.cmdInclude.Location = new Point(321, 160);
		this.cmdInclude.Name = "cmdInclude";
		this.cmdInclude.Size = new Size(32, 32);
		this.cmdInclude.TabIndex = 9;
		this.cmdInclude.Text = "<";
		this.toolTip1.SetToolTip(this.cmdInclude, "Include in conversion");
		this.cmdInclude.UseVisualStyleBackColor = true;
		this.cmdInclude.Click += new EventHandler(this.cmdInclude_Click);
		// 
		// cmdOmit
		// 
		this.cmdOmit.Location = new Point(321, 125);
		this.cmdOmit.Name = "cmdOmit";
		this.cmdOmit.Size = new Size(32, 32);
		this.cmdOmit.TabIndex = 8;
		this.cmdOmit.Text = ">";
		this.toolTip1.SetToolTip(this.cmdOmit, "Omit from conversion");
		this.cmdOmit.UseVisualStyleBackColor = true;
		this.cmdOmit.Click += new EventHandler(this.cmdOmit_Click);
		// 
		// imageList1
		// 
		this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
		this.imageList1.TransparentColor = Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "FolderOpen_16x.png");
		this.imageList1.Images.SetKeyName(1, "FileSource_16x.png");
		// 
		// panel1
		// 
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.trvOmitted);
		this.panel1.Controls.Add(this.trvIncluded);
		this.panel1.Controls.Add(this.cmdInclude);
		this.panel1.Controls.Add(this.cmdOmit);
		this.panel1.Controls.Add(this.lblFilesOmitted);
		this.panel1.Controls.Add(this.lblFilesIncluded);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(677, 293);
		this.panel1.TabIndex = 0;
		// 
		// trvOmitted
		// 
		this.trvOmitted.HideSelection = false;
		this.trvOmitted.ImageIndex = 0;
		this.trvOmitted.ImageList = this.imageList1;
		this.trvOmitted.Location = new Point(357, 37);
		this.trvOmitted.Name = "trvOmitted";
		this.trvOmitted.SelectedImageIndex = 0;
		this.trvOmitted.Size = new Size(305, 240);
		this.trvOmitted.TabIndex = 11;
		this.trvOmitted.AfterSelect += new TreeViewEventHandler(this.trvOmitted_AfterSelect);
		// 
		// trvIncluded
		// 
		this.trvIncluded.HideSelection = false;
		this.trvIncluded.ImageIndex = 0;
		this.trvIncluded.ImageList = this.imageList1;
		this.trvIncluded.Location = new Point(12, 37);
		this.trvIncluded.Name = "trvIncluded";
		this.trvIncluded.SelectedImageIndex = 0;
		this.trvIncluded.Size = new Size(305, 240);
		this.trvIncluded.TabIndex = 7;
		this.trvIncluded.AfterSelect += new TreeViewEventHandler(this.trvIncluded_AfterSelect);
		// 
		// lblFilesOmitted
		// 
		this.lblFilesOmitted.Location = new Point(357, 12);
		this.lblFilesOmitted.Name = "lblFilesOmitted";
		this.lblFilesOmitted.Size = new Size(314, 20);
		this.lblFilesOmitted.TabIndex = 10;
		this.lblFilesOmitted.Text = "Files to omit from conversion output";
		// 
		// lblFilesIncluded
		// 
		this.lblFilesIncluded.Location = new Point(12, 12);
		this.lblFilesIncluded.Name = "lblFilesIncluded";
		this.lblFilesIncluded.Size = new Size(339, 20);
		this.lblFilesIncluded.TabIndex = 6;
		this.lblFilesIncluded.Text = "Files to include in conversion output";
		// 
		// frmCPPFileSelection
		// 
		this.AcceptButton = this.cmdContinue;
		this.AutoScaleDimensions = new SizeF(120f, 120f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(707, 364);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdContinue);
		this.Controls.Add(this.cmdCancel);
		this.MinimizeBox = false;
		this.MinimumSize = new Size(600, 256);
		this.Name = "frmCPPFileSelection";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.SizeGripStyle = SizeGripStyle.Show;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Conversion File Selection";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	
	/// <summary>
	/// Stays false until Continue succeeds.
	/// </summary>
	private bool continueWithConversionField;
	private readonly FileTreeHelper includedMethods;
	private readonly FileTreeHelper omittedMethods;
	/// <summary>
	/// Starting empty means the properties never return null, even after Cancel with nothing
	/// included.
	/// </summary>
	private List<string> filesIncludedField = new List<string>();
	private List<string> filesToOmitField = new List<string>();
	private IContainer components = null;
	private Button cmdContinue;
	private Button cmdCancel;
	private ImageList imageList1;
	private ToolTip toolTip1;
	private Panel panel1;
	private TreeView trvOmitted;
	private TreeView trvIncluded;
	private Button cmdInclude;
	private Button cmdOmit;
	private Label lblFilesOmitted;
	private Label lblFilesIncluded;
}
