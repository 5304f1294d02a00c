/*
 * Runs a dialog that collects a source project file and a target folder for a project being added
 * to a project group. The two browse handlers choose a starting location from the text box, then
 * from folders remembered on MainForm, and write any choice back there for later browsing. The OK
 * handler checks its inputs in a fixed order. Only when every check passes does it copy both paths
 * into fields and set DialogResult to OK, so callers should read SourceProjectPath and
 * TargetProjectFolder only after an OK result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using LorriVik;

using CSharpToCPlusPlusConverter.Controller;
namespace CSharpToCPlusPlus;

class frmAddProjectToGroup : BaseForm
{
	/// <summary>
	/// Picks where the file dialog opens, first match wins: an existing file in the box is
	/// preselected; an existing folder in the box is the start folder; otherwise the remembered
	/// source folder, then the remembered project folder, otherwise nothing. Example: the box holds
	/// "C:\src" and that folder exists, so fileName is "" and initialFolder is "C:\src".
	/// </summary>
	private void cmdSourceProjectFile_Click(Object sender, System.EventArgs e)
	{
		string fileName;
		string initialFolder;
		string currentText = txtSourceProjectFile.Text.Trim();
		if (currentText.Length > 0 && File.Exists(currentText))
		{
			fileName = currentText;
			initialFolder = "";
		}
		else if (currentText.Length > 0 && Directory.Exists(currentText))
		{
			fileName = "";
			initialFolder = currentText;
		}
		else if (MainForm.LastSourceProjectFolder.Length > 0 && Directory.Exists(MainForm.LastSourceProjectFolder))
		{
			fileName = "";
			initialFolder = MainForm.LastSourceProjectFolder;
		}
		else if (MainForm.LastProjectFolder.Length > 0 && Directory.Exists(MainForm.LastProjectFolder))
		{
			fileName = "";
			initialFolder = MainForm.LastProjectFolder;
		}
		else
		{
			fileName = "";
			initialFolder = "";
		}

		// The filter follows the source language: VB project files when the source is VB,
		// otherwise C# project files.
		string _filter;
		if (App.SourceIsVB)
		{
			_filter = "Source Project Files (*.vbproj)|*.vb*proj";
		}
		else
		{
			_filter = "C# Project Files (*.csproj)|*.cs*proj";
		}

		string _path = DialogHelper.SelectFile("Select the " + App.SourceLanguageName + " Project File", _filter, App.SourceProjectExtension, initialFolder, fileName, this);
		// An empty result changes nothing; a chosen path also stores its folder, so the next
		// browse with an empty box starts there.
		if (_path.Length > 0)
		{
			txtSourceProjectFile.Text = _path;
			MainForm.LastSourceProjectFolder = Path.GetDirectoryName(_path);
		}
	}

	/// <summary>
	/// Starts from the folder typed in the box if it exists, else from the remembered target
	/// folder, else from no folder.
	/// </summary>
	private void cmdTargetDirectory_Click(Object sender, System.EventArgs e)
	{
		string selectedPath;
		if (Directory.Exists(txtTargetProjectDirectory.Text.Trim()))
		{
			selectedPath = txtTargetProjectDirectory.Text.Trim();
		}
		else if (MainForm.LastTargetFolder.Length > 0 && Directory.Exists(MainForm.LastTargetFolder))
		{
			selectedPath = MainForm.LastTargetFolder;
		}
		else
		{
			selectedPath = "";
		}
		string _path = DialogHelper.SelectFolder("Select the Location for the Converted Project", selectedPath, true, this);
		if (_path.Length > 0)
		{
			txtTargetProjectDirectory.Text = _path;
			MainForm.LastTargetFolder = _path;
		}
	}

	/// <summary>
	/// Each failed check warns, focuses the relevant control and returns, leaving the dialog open
	/// with its result unset; the group check is skipped when no group name was given.
	/// </summary>
	private void cmdOK_Click(Object sender, System.EventArgs e)
	{
		string sourceProject = txtSourceProjectFile.Text.Trim();
		if (sourceProject.Length == 0)
		{
			MessageBoxHelper.Warn(this, "Select a source project.");
			txtSourceProjectFile.Focus();
			return;
		}
		if (projectGroup.Length > 0 && AssemblyHelper.IsProjectInGroup(projectGroup, sourceProject))
		{
			MessageBoxHelper.Warn(this, "This source project is already in the project group " + projectGroup);
			txtSourceProjectFile.Focus();
			return;
		}
		if (!File.Exists(sourceProject))
		{
			MessageBoxHelper.Warn(this, "The source project specified does not exist.");
			txtSourceProjectFile.Focus();
			return;
		}
		string sourceFolder = Path.GetDirectoryName(sourceProject);
		string targetFolder = txtTargetProjectDirectory.Text.Trim();
		// The target folder is checked against the source folder; on failure only focus moves
		// here, and any message is left to the helper.
		if (!DialogHelper.ValidateTargetFolder(targetFolder, sourceFolder))
		{
			cmdTargetDirectory.Focus();
			return;
		}
		// These fields are set nowhere else, so both path properties stay "" unless OK passes
		// every check.
		sourceProjectPath = sourceProject;
		targetProjectFolder = targetFolder;
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(Object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// gets the path that the user set for the source project.
	/// </summary>
	public string SourceProjectPath => sourceProjectPath;

	/// <summary>
	/// gets the path that the user set for the target project.
	/// </summary>
	public string TargetProjectFolder => targetProjectFolder;
	/// <summary>
	/// Return the same fields as SourceProjectPath and TargetProjectFolder.
	/// </summary>
	public string SourceProject => sourceProjectPath;
	public string TargetFolder => targetProjectFolder;

	/// <summary>
	/// creates a new instance of this form.
	/// <param name="projectGroup">the project group the project is added to</param>
	/// </summary>
	public frmAddProjectToGroup(string projectGroup) : base()
	{
		// Must run first, because the labels changed below are created inside InitializeComponent.
		InitializeComponent();
		this.projectGroup = projectGroup;
		if (App.SourceIsVB)
		{
			lblSourceProjects.Text = "&Original VB project file";
		}
		else if (App.SourceIsCSharp)
		{
			lblSourceProjects.Text = "&Original C# project file";
		}
		// When no target flag matches, the label keeps its designer text.
		if (App.TargetIsVB)
		{
			lblTargetProjects.Text = "&Converted VB project folder";
		}
		else if (App.TargetIsCSharp)
		{
			lblTargetProjects.Text = "&Converted C# project folder";
		}
		else if (App.TargetIsCPlusPlus)
		{
			lblTargetProjects.Text = "&Converted C++ file folder";
		}
		else if (App.TargetIsJava)
		{
			lblTargetProjects.Text = "&Converted Java file folder";
		}

	}

	/// <summary>
	/// Empty by default, which turns off the duplicate-in-group check in cmdOK_Click.
	/// </summary>
	private readonly string projectGroup = "";
	private string sourceProjectPath = "";
	private string targetProjectFolder = "";

	#region Windows Form Designer generated code

	/// <summary>
	/// the container of the form.
	/// </summary>
	private System.ComponentModel.Container components = null;


	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (!(components == null))
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// initializes the form's components.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.cmdSourceProjectFile = new Button();
		this.cmdTargetDirectory = new Button();
		this.lblTargetProjects = new Label();
		this.txtTargetProjectDirectory = new TextBox();
		this.txtSourceProjectFile = new TextBox();
		this.lblSourceProjects = new Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(435, 161);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 8;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(330, 161);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 7;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//panel1
		//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {this.cmdSourceProjectFile, this.cmdTargetDirectory, this.lblTargetProjects, this.txtTargetProjectDirectory, this.txtSourceProjectFile, this.lblSourceProjects});
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(520, 135);
		this.panel1.TabIndex = 0;
		//
		//cmdSourceProjectFile
		//
		this.cmdSourceProjectFile.Location = new System.Drawing.Point(476, 33);
		this.cmdSourceProjectFile.Name = "cmdSourceProjectFile";
		this.cmdSourceProjectFile.Size = new System.Drawing.Size(32, 32);
		this.cmdSourceProjectFile.TabIndex = 9;
		this.cmdSourceProjectFile.Text = "...";
		this.cmdSourceProjectFile.UseVisualStyleBackColor = true;
		this.cmdSourceProjectFile.Click += new System.EventHandler(this.cmdSourceProjectFile_Click);
		//
		//cmdTargetDirectory
		//
		this.cmdTargetDirectory.Location = new System.Drawing.Point(476, 91);
		this.cmdTargetDirectory.Name = "cmdTargetDirectory";
		this.cmdTargetDirectory.Size = new System.Drawing.Size(32, 32);
		this.cmdTargetDirectory.TabIndex = 12;
		this.cmdTargetDirectory.Text = "...";
		this.cmdTargetDirectory.UseVisualStyleBackColor = true;
		this.cmdTargetDirectory.Click += new System.EventHandler(this.cmdTargetDirectory_Click);
		//
		//lblTargetProjects
		//
		this.lblTargetProjects.Location = new System.Drawing.Point(12, 70);
		this.lblTargetProjects.Name = "lblTargetProjects";
		this.lblTargetProjects.Size = new System.Drawing.Size(333, 20);
		this.lblTargetProjects.TabIndex = 10;
		this.lblTargetProjects.Text = "Converted project folder";
		//
		//txtTargetProjectDirectory
		//
		this.txtTargetProjectDirectory.Location = new System.Drawing.Point(12, 95);
		this.txtTargetProjectDirectory.Name = "txtTargetProjectDirectory";
		this.txtTargetProjectDirectory.Size = new System.Drawing.Size(458, 27);
		this.txtTargetProjectDirectory.TabIndex = 11;
		//
		//txtSourceProjectFile
		//
		this.txtSourceProjectFile.Location = new System.Drawing.Point(12, 37);
		this.txtSourceProjectFile.Name = "txtSourceProjectFile";
		this.txtSourceProjectFile.Size = new System.Drawing.Size(458, 27);
		this.txtSourceProjectFile.TabIndex = 8;
		//
		//lblSourceProjects
		//
		this.lblSourceProjects.Location = new System.Drawing.Point(12, 12);
		this.lblSourceProjects.Name = "lblSourceProjects";
		this.lblSourceProjects.Size = new System.Drawing.Size(333, 20);
		this.lblSourceProjects.TabIndex = 7;
		this.lblSourceProjects.Text = "Original project file";
		//
		//frmAddProjectToGroup
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(549, 205);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmAddProjectToGroup";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Add Project";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);

	}

	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button cmdSourceProjectFile;
	private System.Windows.Forms.Button cmdTargetDirectory;
	private System.Windows.Forms.Label lblTargetProjects;
	private System.Windows.Forms.TextBox txtTargetProjectDirectory;
	private System.Windows.Forms.TextBox txtSourceProjectFile;
	private System.Windows.Forms.Label lblSourceProjects;
	#endregion

}
