/*
 * Runs a dialog that creates a project group or edits an existing one: its name and a list of
 * source-project and converted-folder pairs. Additions and deletions made in the dialog are only
 * held in a dictionary and a list; cmdOK_Click applies them through TorbeLio in a fixed order, and
 * Cancel drops them. The constructor hides the helper-class folder row and pulls the controls
 * below it upward. Column sizing runs on load and, once the form has been shown, on every resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmProjectGroup : FormWithWindowState
{
	private readonly ListViewColumnSizer _lsvProjectsColumnSizer;
	private bool _blnShown;

	private System.ComponentModel.Container components;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private Button cmdDeleteProject;
	private Button cmdAddProject;
	private Label lblProjects;
	private ListView lsvProjects;
	private ColumnHeader lsvColSourceProject;
	private ColumnHeader lsvColTargetProject;
	private Button cmdHelperClassFolder;
	private TextBox txtCommonHelperClassFolder;
	private Label lblCommonHelperClassFolder;
	private TextBox txtGroup;
	private Label lblGroupName;

	public frmProjectGroup(string strGroup)
	{
		InitializeComponent();

		this._lsvProjectsColumnSizer = new ListViewColumnSizer(this.lsvProjects, this);

		FormColorizer.AdjustAppearance(this);

		// An empty group name means a new group, which also skips loading projects further down.
		if (strGroup.Length > 0)
		{
			this.Text = "Project Group: " + strGroup;
		}
		else
		{
			this.Text = "New Project Group";
		}
		this._strOriginalGroup = strGroup;
		this.txtGroup.Text = strGroup;
		this.txtGroup.SelectionStart = 0;

		this.lblCommonHelperClassFolder.Visible = false;
		this.txtCommonHelperClassFolder.Visible = false;
		this.cmdHelperClassFolder.Visible = false;
		// The hidden row's height is the label plus the text box plus a 10-pixel gap; moving the
		// list up and growing it by that amount keeps its bottom edge in place, and the form then
		// shrinks by the same amount.
		var intDifference = this.lblCommonHelperClassFolder.Height + this.txtCommonHelperClassFolder.Height + 10;
		this.lblProjects.Top -= intDifference;
		this.lsvProjects.Top -= intDifference;
		this.lsvProjects.Height += intDifference;
		this.Height -= intDifference;

		if (App.SourceIsVB)
		{
			this.lsvColSourceProject.Text = "VB Project";
		}
		else
		{
			if (App.SourceIsCSharp)
			{
				this.lsvColSourceProject.Text = "C# Project";
			}
		}

		switch (App.TargetLanguage)
		{
			case TargetLanguage.VBCode:
				this.lsvColTargetProject.Text = "Converted VB Project Folder";
				break;
			case TargetLanguage.CSharpCode:
				this.lsvColTargetProject.Text = "Converted C# Project Folder";
				break;
			case TargetLanguage.CPlusCode:
				this.lsvColTargetProject.Text = "Converted C++ File Folder";
				break;
			case TargetLanguage.JavaCode:
				this.lsvColTargetProject.Text = "Converted Java File Folder";
				break;
		}

		if (strGroup.Length > 0)
		{
			PopulateProjects();
		}
	}

	/// <summary>
	/// Group name at construction, empty for a new group; removals, the rename check and the add
	/// dialog all use it.
	/// </summary>
	private readonly string _strOriginalGroup = "";
	private string _strChosenGroup = "";
	/// <summary>
	/// Set only when OK succeeds, so it stays empty after Cancel or a closed window.
	/// </summary>
	public string ChosenGroup
	{
		get
		{
			return this._strChosenGroup;
		}
	}

	/// <summary>
	/// Pairs added in this session, source project to target folder; keying by source makes a
	/// second add of the same source do nothing.
	/// </summary>
	private readonly Dictionary<string, string> _dictCommonHelperReplacements = new Dictionary<string, string>();
	/// <summary>
	/// Source projects deleted in this session; they are only passed to TorbeLio when OK is
	/// pressed.
	/// </summary>
	private readonly List<string> _lstProjectsMarkedForRemoval = new List<string>();

	private void cmdHelperClassFolder_Click(object sender, EventArgs e)
	{
		// Start folder: the typed path if it exists, otherwise the conversion folder if it exists,
		// otherwise empty.
		var strInitialFolder = "";
		var strTempInitialFolder = this.txtCommonHelperClassFolder.Text.Trim();
		if (strTempInitialFolder.Length > 0 && Directory.Exists(strTempInitialFolder))
		{
			strInitialFolder = strTempInitialFolder;
		}
		else if ((ConversionSettings.FolderPathToConvert.Length > 0 && Directory.Exists(ConversionSettings.FolderPathToConvert)))
		{
			strInitialFolder = ConversionSettings.FolderPathToConvert;
		}

		var strPath = FilePicker.PickFolder("Select the target folder for the helper class files", strInitialFolder, false, this);

		// An empty result leaves the current text unchanged.
		if (strPath.Length > 0)
		{
			this.txtCommonHelperClassFolder.Text = strPath;
		}
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		var strNewGroup = this.txtGroup.Text.Trim();
		if (strNewGroup.Length == 0)
		{
			MessageBoxEx.Show(this, "Enter a name for this project group.");
			this.txtGroup.Focus();
			return;
		}

		// Keeping the original name is allowed; only a clash with a different existing group is
		// rejected.
		if (TorbeLio.ProjectGroupExists(strNewGroup) && strNewGroup != this._strOriginalGroup)
		{
			MessageBoxEx.Show(this, "There is already a group with this name.");
			this.txtGroup.Focus();
			return;
		}

		// Removals use the original group name, which is why they run before any rename.
		foreach (var strRemove in this._lstProjectsMarkedForRemoval)
		{
			TorbeLio.RemoveProjectConverted(this._strOriginalGroup, strRemove);
		}

		if (this._strOriginalGroup.Length > 0)
		{
			if (strNewGroup != this._strOriginalGroup)
			{
				TorbeLio.RenameProjectGroup(this._strOriginalGroup, strNewGroup);
			}
		}
		else
		{
			TorbeLio.CreateProjectGroup(strNewGroup);
		}

		// Additions go under the new name, after the group has been renamed or created.
		foreach (string strFind in this._dictCommonHelperReplacements.Keys)
		{
			TorbeLio.AddProjectConverted(strNewGroup, strFind, this._dictCommonHelperReplacements[strFind]);
		}

		this._strChosenGroup = strNewGroup;
		DialogResult = DialogResult.OK;
		Close();

	}

	private void cmdAddProject_Click(object sender, EventArgs e)
	{
		using (var frmAddProject = new frmAddToProjectGroup(this._strOriginalGroup))
		{
			if (frmAddProject.ShowDialog(this) == DialogResult.OK)
			{
				var strFolderToConvert = frmAddProject.SourceProject;
				var strOutputPath = frmAddProject.TargetProjectFolder;
				// A source already added in this session is ignored without a message.
				if (!(this._dictCommonHelperReplacements.ContainsKey(strFolderToConvert)))
				{
					this._dictCommonHelperReplacements.Add(strFolderToConvert, strOutputPath);
					var lvi = new ListViewItem(new string[]{strFolderToConvert, strOutputPath});
					this.lsvProjects.Items.Add(lvi);
				}
			}
		}
	}

	private void cmdDeleteProject_Click(object sender, EventArgs e)
	{
		if (this.lsvProjects.SelectedItems.Count == 1)
		{
			// Text is the first column, the source project, which is the key used for removals.
			var strFolder = this.lsvProjects.SelectedItems[0].Text;
			if (!(this._lstProjectsMarkedForRemoval.Contains(strFolder)))
			{
				this._lstProjectsMarkedForRemoval.Add(strFolder);
				// Also drops it from pending additions, so a pair added and deleted in the same
				// session is not added on OK.
				this._dictCommonHelperReplacements.Remove(strFolder);
				// MultiSelect is off, so index 0 is the only selected item; the button is disabled
				// because that item is now gone.
				this.lsvProjects.Items.RemoveAt(this.lsvProjects.SelectedIndices[0]);
				this.cmdDeleteProject.Enabled = false;
			}
		}
		else
		{
			MessageBoxEx.Show(this, "Select a project to delete.");
			this.lsvProjects.Focus();
		}


	}

	private void PopulateProjects()
	{
		this.lsvProjects.Items.Clear();
		// A null list is treated as a group with no projects.
		var lstProjects = TorbeLio.GetListOfConvertedProjects(this._strOriginalGroup);
		if (lstProjects != null)
		{
			for (var intCounter = 0; intCounter < lstProjects.Count; ++intCounter)
			{
				var lvi = new ListViewItem(new string[]{lstProjects[intCounter].Key, lstProjects[intCounter].Value});
				this.lsvProjects.Items.Add(lvi);
			}
		}
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
		FormColorizer.ReleaseForm(this);
	}

	private void lsvProjects_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.cmdDeleteProject.Enabled = this.lsvProjects.SelectedItems.Count == 1;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Before this flag is set, resizes such as the Height change in the constructor skip
		// column sizing; OnLoad does the first sizing instead.
		this._blnShown = true;
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		if (this._blnShown)
		{
			if (this._lsvProjectsColumnSizer != null)
			{
				this._lsvProjectsColumnSizer.ResizeColumns();
			}
			this.Invalidate();
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (this._lsvProjectsColumnSizer != null)
		{
			this._lsvProjectsColumnSizer.ResizeColumns();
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
		this.cmdCancel = new Button();
		this.cmdOK = new Button();
		this.panel1 = new Panel();
		this.cmdDeleteProject = new Button();
		this.cmdAddProject = new Button();
		this.lblProjects = new Label();
		this.lsvProjects = new ListView();
		this.lsvColSourceProject = new ColumnHeader();
		this.lsvColTargetProject = new ColumnHeader();
		this.cmdHelperClassFolder = new Button();
		this.txtCommonHelperClassFolder = new TextBox();
		this.lblCommonHelperClassFolder = new Label();
		this.txtGroup = new TextBox();
		this.lblGroupName = new Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(448, 406);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(90, 32);
		this.cmdCancel.TabIndex = 10;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdOK.Location = new Point(353, 406);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(90, 32);
		this.cmdOK.TabIndex = 9;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		//
		// panel1
		//
		this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.cmdDeleteProject);
		this.panel1.Controls.Add(this.cmdAddProject);
		this.panel1.Controls.Add(this.lblProjects);
		this.panel1.Controls.Add(this.lsvProjects);
		this.panel1.Controls.Add(this.cmdHelperClassFolder);
		this.panel1.Controls.Add(this.txtCommonHelperClassFolder);
		this.panel1.Controls.Add(this.lblCommonHelperClassFolder);
		this.panel1.Controls.Add(this.txtGroup);
		this.panel1.Controls.Add(this.lblGroupName);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(523, 380);
		this.panel1.TabIndex = 0;
		//
		// cmdDeleteProject
		//
		this.cmdDeleteProject.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.cmdDeleteProject.Enabled = false;
		this.cmdDeleteProject.Location = new Point(148, 336);
		this.cmdDeleteProject.Name = "cmdDeleteProject";
		this.cmdDeleteProject.Size = new Size(130, 32);
		this.cmdDeleteProject.TabIndex = 17;
		this.cmdDeleteProject.Text = "&Delete Project";
		this.cmdDeleteProject.UseVisualStyleBackColor = true;
		this.cmdDeleteProject.Click += new EventHandler(this.cmdDeleteProject_Click);
		//
		// cmdAddProject
		//
		this.cmdAddProject.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.cmdAddProject.Location = new Point(12, 336);
		this.cmdAddProject.Name = "cmdAddProject";
		this.cmdAddProject.Size = new Size(130, 32);
		this.cmdAddProject.TabIndex = 16;
		this.cmdAddProject.Text = "&Add Project...";
		this.cmdAddProject.UseVisualStyleBackColor = true;
		this.cmdAddProject.Click += new EventHandler(this.cmdAddProject_Click);
		//
		// lblProjects
		//
		this.lblProjects.Location = new Point(12, 129);
		this.lblProjects.Name = "lblProjects";
		this.lblProjects.Size = new Size(229, 20);
		this.lblProjects.TabIndex = 14;
		this.lblProjects.Text = "Projects in group:";
		//
		// lsvProjects
		//
		this.lsvProjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lsvProjects.Columns.AddRange(new ColumnHeader[] {this.lsvColSourceProject, this.lsvColTargetProject});
		this.lsvProjects.FullRowSelect = true;
		this.lsvProjects.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.lsvProjects.HideSelection = false;
		this.lsvProjects.Location = new Point(12, 154);
		this.lsvProjects.MultiSelect = false;
		this.lsvProjects.Name = "lsvProjects";
		this.lsvProjects.Size = new Size(497, 176);
		this.lsvProjects.Sorting = SortOrder.Ascending;
		this.lsvProjects.TabIndex = 15;
		this.lsvProjects.UseCompatibleStateImageBehavior = false;
		this.lsvProjects.View = View.Details;
		this.lsvProjects.SelectedIndexChanged += new EventHandler(this.lsvProjects_SelectedIndexChanged);
		//
		// lsvColSourceProject
		//
		this.lsvColSourceProject.Text = "Source Project";
		this.lsvColSourceProject.Width = 242;
		//
		// lsvColTargetProject
		//
		this.lsvColTargetProject.Text = "Converted Project Folder";
		this.lsvColTargetProject.Width = 246;
		//
		// cmdHelperClassFolder
		//
		this.cmdHelperClassFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.cmdHelperClassFolder.Location = new Point(481, 89);
		this.cmdHelperClassFolder.Name = "cmdHelperClassFolder";
		this.cmdHelperClassFolder.Size = new Size(32, 32);
		this.cmdHelperClassFolder.TabIndex = 13;
		this.cmdHelperClassFolder.Text = "...";
		this.cmdHelperClassFolder.UseVisualStyleBackColor = true;
		//
		// txtCommonHelperClassFolder
		//
		this.txtCommonHelperClassFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.txtCommonHelperClassFolder.Location = new Point(12, 93);
		this.txtCommonHelperClassFolder.Name = "txtCommonHelperClassFolder";
		this.txtCommonHelperClassFolder.Size = new Size(461, 22);
		this.txtCommonHelperClassFolder.TabIndex = 12;
		//
		// lblCommonHelperClassFolder
		//
		this.lblCommonHelperClassFolder.Location = new Point(12, 68);
		this.lblCommonHelperClassFolder.Name = "lblCommonHelperClassFolder";
		this.lblCommonHelperClassFolder.Size = new Size(416, 20);
		this.lblCommonHelperClassFolder.TabIndex = 11;
		this.lblCommonHelperClassFolder.Text = "Common folder for added helper classes:";
		//
		// txtGroup
		//
		this.txtGroup.Location = new Point(12, 37);
		this.txtGroup.Name = "txtGroup";
		this.txtGroup.Size = new Size(245, 22);
		this.txtGroup.TabIndex = 10;
		//
		// lblGroupName
		//
		this.lblGroupName.Location = new Point(12, 12);
		this.lblGroupName.Name = "lblGroupName";
		this.lblGroupName.Size = new Size(262, 20);
		this.lblGroupName.TabIndex = 9;
		this.lblGroupName.Text = "Project group name:";
		//
		// frmProjectGroup
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(552, 449);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new Size(450, 400);
		this.Name = "frmProjectGroup";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}
}
