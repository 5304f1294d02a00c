/*
 * Dialog for creating a project group or editing one, whose name is passed to the constructor (an
 * empty name means a new group). Existing projects are read from ProjectGroups once, at
 * construction. Additions and deletions are only recorded in projectsToAdd and projectsToDelete
 * until OK is pressed. cmdOK_Click then applies them in a fixed order: deletes under the old name,
 * then the rename or creation, then adds under the new name. Cancel closes without writing
 * anything. GroupName reports the saved name to the caller.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;


internal class frmProjectGroup : BaseForm {
    private readonly ListViewColumnResizer columnResizer;
    private bool isShown = false;


    /// <summary>
    /// Name the dialog was opened with; empty for a new group. Used as the key for loading,
    /// deleting and renaming, and as the context handed to frmAddProject.
    /// </summary>
    private readonly string originalGroupName = "";
    /// <summary>
    /// Stays empty unless OK succeeds, so callers should read GroupName only after DialogResult.OK.
    /// </summary>
    private string groupName = "";

    /// <summary>
    /// Pending additions keyed by source project, with the target folder as value; a key is added
    /// at most once.
    /// </summary>
    private readonly Dictionary<string, string> projectsToAdd = new Dictionary<string, string>();
    /// <summary>
    /// Pending removals by source project name, applied against the original group name on OK.
    /// </summary>
    private readonly List<string> projectsToDelete = new List<string>();


    #region Windows Form Designer generated code

    public frmProjectGroup(string name) {
        InitializeComponent();

        cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        cmdDeleteProject.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        cmdAddProject.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        lsvProjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        cmdHelperClassFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        txtCommonHelperClassFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        columnResizer = new ListViewColumnResizer(lsvProjects, this);

        FormSettings.RestoreSettings(this);

        // An empty name selects new-group mode: a generic title, and no projects are loaded.
        if (name.Length > 0) {
            this.Text = "Project Group: " + name;
        } else {
            this.Text = "New Project Group";
        }
        originalGroupName = name;
        txtGroup.Text = name;
        txtGroup.SelectionStart = 0;

        // The helper-class folder row is hidden and its space reclaimed. With the designer sizes,
        // 20 + 27 + 10 = 57 px is moved off the list's top, added to its height and taken from the
        // form.
        lblCommonHelperClassFolder.Visible = false;
        txtCommonHelperClassFolder.Visible = false;
        cmdHelperClassFolder.Visible = false;
        int height = lblCommonHelperClassFolder.Height + txtCommonHelperClassFolder.Height + 10;
        lblProjects.Top -= height;
        lsvProjects.Top -= height;
        lsvProjects.Height += height;
        this.Height -= height;

        // If neither source flag is set, the designer text "Source Project" stays.
        if (App.SourceIsVB) {
            columnHeader4.Text = "VB Project";
        } else if (App.SourceIsCSharp) {
            columnHeader4.Text = "C# Project";
        }

        // Target syntaxes not listed keep the designer header text.
        switch ((CodeType)App.TargetSyntax) {
        case CodeType.VBCode:
            columnHeader3.Text = "Converted VB Project Folder";
            break;
        case CodeType.CSharpCode:
            columnHeader3.Text = "Converted C# Project Folder";
            break;
        case CodeType.CPlusCode:
            columnHeader3.Text = "Converted C++ File Folder";
            break;
        case CodeType.JavaCode:
            columnHeader3.Text = "Converted Java File Folder";
            break;
        }


        if (name.Length > 0) {
            LoadProjects();
        }

    }
    #endregion

    public string GroupName { get { return groupName; } }

    /// <summary>
    /// Starts browsing at the typed folder if it exists, else at the last target folder, else with
    /// no start folder. An empty result from the browser leaves the text box unchanged.
    /// </summary>
    private void cmdHelperClassFolder_Click(object sender, EventArgs e) {
        string p = txtCommonHelperClassFolder.Text.Trim();
        string sourceFolder;
        if (p.Length > 0 && Directory.Exists(p)) {
            sourceFolder = p;
        } else if (LastUsed.LastTargetFolder.Length > 0 && Directory.Exists(LastUsed.LastTargetFolder)) {
            sourceFolder = LastUsed.LastTargetFolder;
        } else {
            sourceFolder = "";
        }
        string folder = Utility.BrowseForFolder("Select the target folder for the helper class files", sourceFolder, false, this);
        if (folder.Length > 0) {
            txtCommonHelperClassFolder.Text = folder;
        }
    }

    private void cmdCancel_Click(object sender, EventArgs e) {
        Close();
    }

    private void cmdOK_Click(object sender, EventArgs e) {
        string groupName = txtGroup.Text.Trim();
        // Validation stops at the first failure and focuses the name box, so nothing is written to
        // ProjectGroups.
        if (groupName.Length == 0) {
            MessageHelper.ShowMessage(this, "Enter a name for this project group.");
            txtGroup.Focus();
            return;
        }

        // Keeping the group's own name is allowed; only a clash with another group is rejected.
        if (ProjectGroups.GroupExists(groupName) && groupName != originalGroupName) {
            MessageHelper.ShowMessage(this, "There is already a group with this name.");
            txtGroup.Focus();
            return;
        }

        // execute deletes
        foreach (string s in projectsToDelete) {
            ProjectGroups.RemoveProject(originalGroupName, s);
        }

        // do either a rename (and then add the rest), or a creation
        if (originalGroupName.Length > 0) {
            if (groupName != originalGroupName) {
                ProjectGroups.RenameGroup(originalGroupName, groupName);
            }
        } else {
            ProjectGroups.AddGroup(groupName);
        }

        // execute additions
        foreach (string s in projectsToAdd.Keys) {
            ProjectGroups.AddProject(groupName, s, projectsToAdd[s]);
        }

        this.groupName = groupName;

        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// A source project already pending addition is ignored without a message. The check covers
    /// only projectsToAdd, not rows loaded from the stored group.
    /// </summary>
    private void cmdAddProject_Click(object sender, EventArgs e) {
        using (frmAddProject dialog = new frmAddProject(originalGroupName)) {
            if (dialog.ShowDialog(this) == DialogResult.OK) {
                string name = dialog.SourceProject;
                string location = dialog.TargetFolder;
                if (!projectsToAdd.ContainsKey(name)) {
                    projectsToAdd.Add(name, location);
                    ListViewItem item = new ListViewItem(new string[] { name, location });
                    lsvProjects.Items.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Deleting a row that was only pending addition also cancels that addition. The button is
    /// disabled because removing the row clears the selection.
    /// </summary>
    private void cmdDeleteProject_Click(object sender, EventArgs e) {
        if (lsvProjects.SelectedItems.Count == 1) {
            string remove = lsvProjects.SelectedItems[0].Text;
            if (!projectsToDelete.Contains(remove)) {
                projectsToAdd.Remove(remove);
                projectsToDelete.Add(remove);
                lsvProjects.Items.RemoveAt(lsvProjects.SelectedIndices[0]);
                cmdDeleteProject.Enabled = false;
            }
        } else {
            MessageHelper.ShowMessage(this, "Select a project to delete.");
            lsvProjects.Focus();
        }
    }

    private void LoadProjects() {
        lsvProjects.Items.Clear();
        // A null result is treated like an empty group.
        IReadOnlyList<GroupProject> projects = ProjectGroups.GetProjects(originalGroupName);
        if (projects != null) {
            for (int i = 0; i < projects.Count; ++i) {
                ListViewItem item = new ListViewItem(new string[] { projects[i].SourceProject, projects[i].TargetFolder });
                lsvProjects.Items.Add(item);
            }
        }
    }

    protected override void OnFormClosing(FormClosingEventArgs e) {
        base.OnFormClosing(e);
        // Pairs with RestoreSettings in the constructor, so size and position persist between
        // openings.
        FormSettings.SaveSettings(this);
    }

    private void lsvProjects_SelectedIndexChanged(object sender, EventArgs e) {
        cmdDeleteProject.Enabled = lsvProjects.SelectedItems.Count == 1;
    }

    /// <summary>
    /// Marks the point after which resizing refits the columns; earlier resize events during
    /// construction are ignored.
    /// </summary>
    protected override void OnShown(EventArgs e) {
        base.OnShown(e);
        isShown = true;
    }

    protected override void OnResize(EventArgs e) {
        base.OnResize(e);
        if (isShown) {
            if (columnResizer != null) {
                columnResizer.ResizeColumns();
            }
            this.Invalidate();
        }
    }

    /// <summary>
    /// Fits the columns once before first display, because OnResize skips until the form is shown.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
        base.OnLoad(e);
        if (columnResizer != null) {
            columnResizer.ResizeColumns();
        }
    }

    //Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //Required by the Windows Form Designer
    private System.ComponentModel.Container components;

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private Button cmdCancel;
    private Button cmdOK;
    private Panel panel1;
    private Button cmdDeleteProject;
    private Button cmdAddProject;
    private Label lblProjects;
    private ListView lsvProjects;
    private ColumnHeader columnHeader4;
    private ColumnHeader columnHeader3;
    private Button cmdHelperClassFolder;
    private TextBox txtCommonHelperClassFolder;
    private Label lblCommonHelperClassFolder;
    private TextBox txtGroup;
    private Label lblGroupName;
    /// <summary>
    /// Designer layout; the title, anchors, column header texts and helper-folder visibility are
    /// overridden afterwards in the constructor.
    /// </summary>
    private void InitializeComponent() {
        this.cmdCancel = new System.Windows.Forms.Button();
        this.cmdOK = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.cmdDeleteProject = new System.Windows.Forms.Button();
        this.cmdAddProject = new System.Windows.Forms.Button();
        this.lblProjects = new System.Windows.Forms.Label();
        this.lsvProjects = new System.Windows.Forms.ListView();
        this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
        this.cmdHelperClassFolder = new System.Windows.Forms.Button();
        this.txtCommonHelperClassFolder = new System.Windows.Forms.TextBox();
        this.lblCommonHelperClassFolder = new System.Windows.Forms.Label();
        this.txtGroup = new System.Windows.Forms.TextBox();
        this.lblGroupName = new System.Windows.Forms.Label();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.Location = new System.Drawing.Point(438, 406);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(100, 32);
        this.cmdCancel.TabIndex = 10;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // cmdOK
        // 
        this.cmdOK.Location = new System.Drawing.Point(333, 406);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new System.Drawing.Size(100, 32);
        this.cmdOK.TabIndex = 9;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.SystemColors.Window;
        this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.cmdDeleteProject);
        this.panel1.Controls.Add(this.cmdAddProject);
        this.panel1.Controls.Add(this.lblProjects);
        this.panel1.Controls.Add(this.lsvProjects);
        this.panel1.Controls.Add(this.cmdHelperClassFolder);
        this.panel1.Controls.Add(this.txtCommonHelperClassFolder);
        this.panel1.Controls.Add(this.lblCommonHelperClassFolder);
        this.panel1.Controls.Add(this.txtGroup);
        this.panel1.Controls.Add(this.lblGroupName);
        this.panel1.Location = new System.Drawing.Point(15, 15);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(523, 380);
        this.panel1.TabIndex = 0;
        // 
        // cmdDeleteProject
        // 
        this.cmdDeleteProject.Enabled = false;
        this.cmdDeleteProject.Location = new System.Drawing.Point(148, 336);
        this.cmdDeleteProject.Name = "cmdDeleteProject";
        this.cmdDeleteProject.Size = new System.Drawing.Size(130, 32);
        this.cmdDeleteProject.TabIndex = 17;
        this.cmdDeleteProject.Text = "&Delete Project";
        this.cmdDeleteProject.UseVisualStyleBackColor = true;
        this.cmdDeleteProject.Click += new System.EventHandler(this.cmdDeleteProject_Click);
        // 
        // cmdAddProject
        // 
        this.cmdAddProject.Location = new System.Drawing.Point(12, 336);
        this.cmdAddProject.Name = "cmdAddProject";
        this.cmdAddProject.Size = new System.Drawing.Size(130, 32);
        this.cmdAddProject.TabIndex = 16;
        this.cmdAddProject.Text = "&Add Project...";
        this.cmdAddProject.UseVisualStyleBackColor = true;
        this.cmdAddProject.Click += new System.EventHandler(this.cmdAddProject_Click);
        // 
        // lblProjects
        // 
        this.lblProjects.Location = new System.Drawing.Point(12, 129);
        this.lblProjects.Name = "lblProjects";
        this.lblProjects.Size = new System.Drawing.Size(229, 20);
        this.lblProjects.TabIndex = 14;
        this.lblProjects.Text = "Projects in group";
        // 
        // lsvProjects
        // 
        this.lsvProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader3});
        this.lsvProjects.FullRowSelect = true;
        this.lsvProjects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lsvProjects.Location = new System.Drawing.Point(12, 154);
        this.lsvProjects.MultiSelect = false;
        this.lsvProjects.Name = "lsvProjects";
        this.lsvProjects.Size = new System.Drawing.Size(497, 176);
        this.lsvProjects.Sorting = System.Windows.Forms.SortOrder.Ascending;
        this.lsvProjects.TabIndex = 15;
        this.lsvProjects.UseCompatibleStateImageBehavior = false;
        this.lsvProjects.View = System.Windows.Forms.View.Details;
        this.lsvProjects.SelectedIndexChanged += new System.EventHandler(this.lsvProjects_SelectedIndexChanged);
        // 
        // columnHeader4
        // 
        this.columnHeader4.Text = "Source Project";
        this.columnHeader4.Width = 242;
        // 
        // columnHeader3
        // 
        this.columnHeader3.Text = "Converted Project Folder";
        this.columnHeader3.Width = 246;
        // 
        // cmdHelperClassFolder
        // 
        this.cmdHelperClassFolder.Location = new System.Drawing.Point(481, 89);
        this.cmdHelperClassFolder.Name = "cmdHelperClassFolder";
        this.cmdHelperClassFolder.Size = new System.Drawing.Size(32, 32);
        this.cmdHelperClassFolder.TabIndex = 13;
        this.cmdHelperClassFolder.Text = "...";
        this.cmdHelperClassFolder.UseVisualStyleBackColor = true;
        // 
        // txtCommonHelperClassFolder
        // 
        this.txtCommonHelperClassFolder.Location = new System.Drawing.Point(12, 93);
        this.txtCommonHelperClassFolder.Name = "txtCommonHelperClassFolder";
        this.txtCommonHelperClassFolder.Size = new System.Drawing.Size(461, 27);
        this.txtCommonHelperClassFolder.TabIndex = 12;
        // 
        // lblCommonHelperClassFolder
        // 
        this.lblCommonHelperClassFolder.Location = new System.Drawing.Point(12, 68);
        this.lblCommonHelperClassFolder.Name = "lblCommonHelperClassFolder";
        this.lblCommonHelperClassFolder.Size = new System.Drawing.Size(416, 20);
        this.lblCommonHelperClassFolder.TabIndex = 11;
        this.lblCommonHelperClassFolder.Text = "Common folder for added helper classes";
        // 
        // txtGroup
        // 
        this.txtGroup.Location = new System.Drawing.Point(12, 37);
        this.txtGroup.Name = "txtGroup";
        this.txtGroup.Size = new System.Drawing.Size(245, 27);
        this.txtGroup.TabIndex = 10;
        // 
        // lblGroupName
        // 
        this.lblGroupName.Location = new System.Drawing.Point(12, 12);
        this.lblGroupName.Name = "lblGroupName";
        this.lblGroupName.Size = new System.Drawing.Size(262, 20);
        this.lblGroupName.TabIndex = 9;
        this.lblGroupName.Text = "Project group name";
        // 
        // frmProjectGroup
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new System.Drawing.Size(552, 449);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.cmdOK);
        this.Controls.Add(this.cmdCancel);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(450, 400);
        this.Name = "frmProjectGroup";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
