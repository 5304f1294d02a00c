/*
 * Manages the list of project groups: group names come from ProjectGroups, and Add, Edit (button
 * or double-click) and Delete act on them. Add and Edit open frmProjectGroup, and Delete first
 * confirms when the group still holds projects. After a change the list is reloaded, which clears
 * the selection and disables Edit and Delete until exactly one group is selected again. _changed
 * records whether any change happened, so closing returns OK instead of the Close button's
 * designer value Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmProjectGroups : BaseForm {
    /// <summary>
    /// Set by delete, add, or an edit that renamed the group; read only when closing.
    /// </summary>
    bool _changed = false;

    public frmProjectGroups() {
        InitializeComponent();

        this.Text = "Project Conversion Groups";

        LoadGroups();
    }

    private void cmdClose_Click(object sender, EventArgs e) {
        if (_changed) {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        Close();
    }

    /// <summary>
    /// Reloading drops the selection, so the buttons are disabled to match.
    /// </summary>
    private void LoadGroups() {
        lsbGroups.Items.Clear();
        foreach (string groupName in ProjectGroups.GroupNames) {
            lsbGroups.Items.Add(groupName);
        }
        EnableButtons(false);
    }

    /// <summary>
    /// Empty string when nothing is selected; callers test Length rather than null.
    /// </summary>
    private string SelectedGroup {
        get {
            if (lsbGroups.SelectedIndex > -1) {
                return lsbGroups.SelectedItem.ToString().Trim();
            } else {
                return "";
            }
        }
    }

    private void cmdDeleteGroup_Click(object sender, EventArgs e) {
        string group = SelectedGroup;
        if (group.Length > 0) {
            // Confirmation is asked only when the group has projects; empty groups are deleted at
            // once.
            if (ProjectGroups.HasProjects(group) && !MessageHelper.Confirm(this, "There are projects in the " + group + " group. Are you sure you want to delete this group?", true)) {
                return;
            }
            ProjectGroups.DeleteGroup(group);
            _changed = true;
            LoadGroups();
        }
    }

    private void cmdEditGroup_Click(object sender, EventArgs e) {
        EditGroup();
    }

    private void lsbGroups_DoubleClick(object sender, EventArgs e) {
        EditGroup();
    }

    private void EditGroup() {
        string name = SelectedGroup;
        if (name.Length > 0) {
            using (frmProjectGroup dialog = new frmProjectGroup(name)) {
                // Only a rename changes the visible list. An edit that keeps the name saves
                // through the dialog but leaves _changed false.
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && dialog.GroupName != name) {
                    LoadGroups();
                    _changed = true;
                }
            }
        }
    }

    private void cmdAddGroup_Click(object sender, EventArgs e) {
        using (frmProjectGroup dialog = new frmProjectGroup("")) {
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                LoadGroups();
                _changed = true;
            }
        }
    }

    protected override void OnHelpButtonClicked(CancelEventArgs e) {
        base.OnHelpButtonClicked(e);

        Utility.ShowHelp("project-conversion-groups");

        // Cancelling stops the form from entering its default context-help mode after the help
        // topic is shown.
        e.Cancel = true;
    }

    private void lsbGroups_SelectedIndexChanged(object sender, EventArgs e) {
        EnableButtons(lsbGroups.SelectedItems.Count == 1);
    }

    private void EnableButtons(bool enabled) {
        cmdDeleteGroup.Enabled = enabled;
        cmdEditGroup.Enabled = enabled;
    }

    //Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //Required by the Windows Form Designer
    private IContainer components;

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private Button cmdClose;
    private Panel panel1;
    private ListBox lsbGroups;
    private Button cmdAddGroup;
    private Button cmdEditGroup;
    private Button cmdDeleteGroup;
    private Label label1;
    private void InitializeComponent() {
        this.cmdClose = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.lsbGroups = new System.Windows.Forms.ListBox();
        this.cmdAddGroup = new System.Windows.Forms.Button();
        this.cmdEditGroup = new System.Windows.Forms.Button();
        this.cmdDeleteGroup = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdClose
        // 
        this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdClose.Location = new System.Drawing.Point(348, 265);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(100, 32);
        this.cmdClose.TabIndex = 6;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.SystemColors.Window;
        this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.lsbGroups);
        this.panel1.Controls.Add(this.cmdAddGroup);
        this.panel1.Controls.Add(this.cmdEditGroup);
        this.panel1.Controls.Add(this.cmdDeleteGroup);
        this.panel1.Controls.Add(this.label1);
        this.panel1.Location = new System.Drawing.Point(15, 15);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(433, 239);
        this.panel1.TabIndex = 0;
        // 
        // lsbGroups
        // 
        this.lsbGroups.FormattingEnabled = true;
        this.lsbGroups.ItemHeight = 20;
        this.lsbGroups.Location = new System.Drawing.Point(12, 37);
        this.lsbGroups.Name = "lsbGroups";
        this.lsbGroups.Size = new System.Drawing.Size(407, 144);
        this.lsbGroups.TabIndex = 7;
        this.lsbGroups.SelectedIndexChanged += new System.EventHandler(this.lsbGroups_SelectedIndexChanged);
        this.lsbGroups.DoubleClick += new System.EventHandler(this.lsbGroups_DoubleClick);
        // 
        // cmdAddGroup
        // 
        this.cmdAddGroup.Location = new System.Drawing.Point(12, 194);
        this.cmdAddGroup.Name = "cmdAddGroup";
        this.cmdAddGroup.Size = new System.Drawing.Size(100, 32);
        this.cmdAddGroup.TabIndex = 8;
        this.cmdAddGroup.Text = "&Add...";
        this.cmdAddGroup.UseVisualStyleBackColor = true;
        this.cmdAddGroup.Click += new System.EventHandler(this.cmdAddGroup_Click);
        // 
        // cmdEditGroup
        // 
        this.cmdEditGroup.Enabled = false;
        this.cmdEditGroup.Location = new System.Drawing.Point(118, 194);
        this.cmdEditGroup.Name = "cmdEditGroup";
        this.cmdEditGroup.Size = new System.Drawing.Size(100, 32);
        this.cmdEditGroup.TabIndex = 9;
        this.cmdEditGroup.Text = "&Edit...";
        this.cmdEditGroup.UseVisualStyleBackColor = true;
        this.cmdEditGroup.Click += new System.EventHandler(this.cmdEditGroup_Click);
        // 
        // cmdDeleteGroup
        // 
        this.cmdDeleteGroup.Enabled = false;
        this.cmdDeleteGroup.Location = new System.Drawing.Point(224, 194);
        this.cmdDeleteGroup.Name = "cmdDeleteGroup";
        this.cmdDeleteGroup.Size = new System.Drawing.Size(100, 32);
        this.cmdDeleteGroup.TabIndex = 10;
        this.cmdDeleteGroup.Text = "&Delete";
        this.cmdDeleteGroup.UseVisualStyleBackColor = true;
        this.cmdDeleteGroup.Click += new System.EventHandler(this.cmdDeleteGroup_Click);
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(12, 12);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(196, 20);
        this.label1.TabIndex = 6;
        this.label1.Text = "Project groups";
        // 
        // frmProjectGroups
        // 
        this.AcceptButton = this.cmdClose;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(460, 307);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmProjectGroups";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);

    }
}
