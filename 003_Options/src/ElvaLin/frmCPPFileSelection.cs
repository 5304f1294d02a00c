using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElvaLin
{
    /// <summary>
    /// This class is used for giving the user the ability to select which files selected in the first form of the program are included in the conversion.
    /// </summary>
    internal class frmCPPFileSelection : frmBaseForm
    {
        /// <summary>
        /// Indicates the form was closed via the Convert button.
        /// </summary>
        private bool DidConvert_Renamed = false;
        /// <summary>
        /// Contains the list of header and source files to convert.
        /// </summary>
        private List<string> FilesToConvert_Renamed = new List<string>();
        /// <summary>
        /// Contains the list of header and source files omitted from the conversion.
        /// </summary>
        private List<string> FilesToOmit_Renamed = new List<string>();
        /// <summary>
        /// Represents the tree control containing the files to include in the conversion
        /// </summary>
        private readonly Directory IncludeTree;
        /// <summary>
        /// Represents the tree control containing the files to omit from the conversion
        /// </summary>
        private readonly Directory OmitTree;

        /// <summary>
        /// The Omit and Include buttons stay disabled until a non-root node is selected in the
        /// matching tree.
        /// </summary>
        public frmCPPFileSelection(string basePath, List<string> includedFiles, List<string> omittedFiles)
        {
            InitializeComponent();
            FormSettings.Load(this);

            this.cmdOmit.Enabled = false;
            this.cmdInclude.Enabled = false;

            this.IncludeTree = new Directory(this.trvIncluded, basePath, includedFiles);

            this.OmitTree = new Directory(this.trvOmitted, basePath, omittedFiles);
        }

        public bool DidConvert
        {
            get
            {
                return DidConvert_Renamed;
            }
        }

        public List<string> FilesToConvert
        {
            get
            {
                return FilesToConvert_Renamed;
            }
        }

        public List<string> FilesToOmit
        {
            get
            {
                return FilesToOmit_Renamed;
            }
        }

        /// <summary>
        /// Cancel still copies the tree contents out whenever at least one file is included, so
        /// callers must check DidConvert rather than the lists. If every file was omitted, the
        /// lists keep their earlier values, which are empty on a new form.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            DidConvert_Renamed = false;
            if (this.IncludeTree.FilesToConvert.Count > 0)
            {
                FilesToConvert_Renamed = this.IncludeTree.FilesToConvert;
                FilesToOmit_Renamed = this.OmitTree.FilesToConvert;
            }
            Close();
        }

        /// <summary>
        /// The dialog will not close through Continue with an empty include tree. The user must add
        /// a file back or press Cancel.
        /// </summary>
        private void Convert_Click(object sender, EventArgs e)
        {
            if (this.IncludeTree.FilesToConvert.Count == 0)
            {
                MessageBoxFunction.Show(this, "You have omitted all files from conversion - press 'Cancel' if you would like to cancel the conversion.");
                this.cmdCancel.Focus();
            }
            else
            {
                FilesToConvert_Renamed = this.IncludeTree.FilesToConvert;
                FilesToOmit_Renamed = this.OmitTree.FilesToConvert;
                DidConvert_Renamed = true;
                Close();
            }
        }

        /// <summary>
        /// Moves the selected file or folder from the include tree to the omit tree. When a single
        /// .c or .cpp file is moved, its .h file under the same parent moves with it.
        /// </summary>
        private void cmdOmit_Click(object sender, EventArgs e)
        {
            if (this.trvIncluded.SelectedNode != null)
            {
                // Create a list to hold the selected folder files
                List<string> selected = new List<string>();

                // Fill the list with the selected files
                this.IncludeTree.ListSelectedFolderFiles(this.trvIncluded.SelectedNode, selected);

                // Save the current parent node
                System.Windows.Forms.TreeNode parent = this.trvIncluded.SelectedNode.Parent;

                // Remove the selected files from the tree
                this.IncludeTree.RemoveSelection(this.trvIncluded.SelectedNode);

                // Add the files to the omit list
                this.OmitTree.AddToTree(selected);

                // See if we need to convert the associated header file as well.
                if (selected.Count == 1)
                {
                    string source = this.OtherFile(selected[0]);

                    if (source.Length > 0)
                    {
                        // Find the other file
                        System.Windows.Forms.TreeNode node = this.IncludeTree.FindFile(source, parent);

                        // See if the associated header was found
                        if (node != null)
                        {
                            // Remove the Header file
                            this.IncludeTree.RemoveSelection(node);

                            // Add the header file to the omit list
                            this.OmitTree.AddToTree(new List<string>(new string[] { source }));
                        }
                    }
                }
            }

            // Disable the Omit File button
            this.cmdOmit.Enabled = false;

            // Clear the selection in the tree view
            this.trvIncluded.SelectedNode = null;
        }

        /// <summary>
        /// Mirror of cmdOmit_Click: moves from the omit tree back to the include tree, taking the
        /// paired header along.
        /// </summary>
        private void cmdInclude_Click(object sender, EventArgs e)
        {
            if (this.trvOmitted.SelectedNode != null)
            {
                // Create a list to hold the selected folder files
                List<string> selected = new List<string>();

                // Fill the list with the selected files
                this.OmitTree.ListSelectedFolderFiles(this.trvOmitted.SelectedNode, selected);

                // Save the current parent node
                System.Windows.Forms.TreeNode parent = this.trvOmitted.SelectedNode.Parent;

                // Remove the selected files from the tree
                this.OmitTree.RemoveSelection(this.trvOmitted.SelectedNode);

                // Add the files to the include list
                this.IncludeTree.AddToTree(selected);

                // See if we need to convert the associated header file as well.
                if (selected.Count == 1)
                {
                    string source = this.OtherFile(selected[0]);

                    if (source.Length > 0)
                    {
                        // Find the other file
                        System.Windows.Forms.TreeNode node = this.OmitTree.FindFile(source, parent);

                        // See if the associated header was found
                        if (node != null)
                        {
                            // Remove the Header file
                            this.OmitTree.RemoveSelection(node);

                            // Add the header file to the include list
                            this.IncludeTree.AddToTree(new List<string>(new string[] { source }));
                        }
                    }
                }
            }

            // Disable the Include File button
            this.cmdInclude.Enabled = false;

            // Clear the selection in the tree view
            this.trvOmitted.SelectedNode = null;
        }

        /// <summary>
        /// Locates the header file associated with a C or C++ source file.
        /// </summary>
        /// <param name="name">File name to process.</param>
        /// <returns>
        /// String containing the name of the header file associated with the <c>name</c> parameter.  If the supplied 
        /// <c>name</c> has an extension of .cpp or .c, the name with the extension .h is returned; otherwise an 
        /// empty string is returned.
        /// </returns>
        private string OtherFile(string name)
        {
            // For example, "src/main.cpp" gives "src/main.h" and "util.c" gives "util.h". A ".h"
            // name or any other extension gives "", so a header never drags its source file along.
            if (StringFunctions.EndsWith(name, ".cpp"))
            {
                return name.Substring(0, name.Length - ".cpp".Length) + ".h";
            }
            else if (StringFunctions.EndsWith(name, ".c"))
            {
                return name.Substring(0, name.Length - ".c".Length) + ".h";
            }

            return "";
        }

        /// <summary>
        /// Root nodes have no parent and cannot be moved, so the button is enabled only for child
        /// nodes.
        /// </summary>
        private void trvIncluded_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.cmdOmit.Enabled = (e.Node.Parent != null);
        }

        /// <summary>
        /// Root nodes have no parent and cannot be moved, so the button is enabled only for child
        /// nodes.
        /// </summary>
        private void trvOmitted_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.cmdInclude.Enabled = (e.Node.Parent != null);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Settings are saved after the base closing logic has run, on every close path
            // including Cancel.
            base.OnClosing(e);

            FormSettings.Save(this);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Button cmdContinue;

        private Button cmdCancel;
        private ImageList ImageList1;
        private ToolTip ToolTip1;

        private Panel panel1;
        private TreeView trvOmitted;
        private TreeView trvIncluded;
        private Button cmdInclude;
        private Button cmdOmit;
        private Label lblFilesOmitted;
        private Label lblFilesIncluded;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCPPFileSelection));
            this.cmdContinue = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdInclude = new System.Windows.Forms.Button();
            this.cmdOmit = new System.Windows.Forms.Button();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.trvOmitted = new System.Windows.Forms.TreeView();
            this.trvIncluded = new System.Windows.Forms.TreeView();
            this.lblFilesOmitted = new System.Windows.Forms.Label();
            this.lblFilesIncluded = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdContinue
            // 
            this.cmdContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdContinue.Location = new System.Drawing.Point(496, 319);
            this.cmdContinue.Name = "cmdContinue";
            this.cmdContinue.Size = new System.Drawing.Size(100, 32);
            this.cmdContinue.TabIndex = 6;
            this.cmdContinue.Text = "Continue";
            this.ToolTip1.SetToolTip(this.cmdContinue, "Continue with conversion");
            this.cmdContinue.UseVisualStyleBackColor = true;
            this.cmdContinue.Click += new System.EventHandler(this.Convert_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(602, 319);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 32);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // cmdInclude
            // 
            this.cmdInclude.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.cmdInclude.Location = new System.Drawing.Point(321, 160);
            this.cmdInclude.Name = "cmdInclude";
            this.cmdInclude.Size = new System.Drawing.Size(32, 32);
            this.cmdInclude.TabIndex = 9;
            this.cmdInclude.Text = "<";
            this.ToolTip1.SetToolTip(this.cmdInclude, "Include in conversion");
            this.cmdInclude.UseVisualStyleBackColor = true;
            this.cmdInclude.Click += new System.EventHandler(this.cmdInclude_Click);
            // 
            // cmdOmit
            // 
            this.cmdOmit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.cmdOmit.Location = new System.Drawing.Point(321, 125);
            this.cmdOmit.Name = "cmdOmit";
            this.cmdOmit.Size = new System.Drawing.Size(32, 32);
            this.cmdOmit.TabIndex = 8;
            this.cmdOmit.Text = ">";
            this.ToolTip1.SetToolTip(this.cmdOmit, "Omit from conversion");
            this.cmdOmit.UseVisualStyleBackColor = true;
            this.cmdOmit.Click += new System.EventHandler(this.cmdOmit_Click);
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "FolderOpen_16x.png");
            this.ImageList1.Images.SetKeyName(1, "FileSource_16x.png");
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.trvOmitted);
            this.panel1.Controls.Add(this.trvIncluded);
            this.panel1.Controls.Add(this.cmdInclude);
            this.panel1.Controls.Add(this.cmdOmit);
            this.panel1.Controls.Add(this.lblFilesOmitted);
            this.panel1.Controls.Add(this.lblFilesIncluded);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(677, 293);
            this.panel1.TabIndex = 0;
            // 
            // trvOmitted
            // 
            this.trvOmitted.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvOmitted.HideSelection = false;
            this.trvOmitted.ImageIndex = 0;
            this.trvOmitted.ImageList = this.ImageList1;
            this.trvOmitted.Location = new System.Drawing.Point(357, 37);
            this.trvOmitted.Name = "trvOmitted";
            this.trvOmitted.SelectedImageIndex = 0;
            this.trvOmitted.Size = new System.Drawing.Size(305, 240);
            this.trvOmitted.TabIndex = 11;
            this.trvOmitted.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvOmitted_AfterSelect);
            // 
            // trvIncluded
            // 
            this.trvIncluded.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.trvIncluded.HideSelection = false;
            this.trvIncluded.ImageIndex = 0;
            this.trvIncluded.ImageList = this.ImageList1;
            this.trvIncluded.Location = new System.Drawing.Point(12, 37);
            this.trvIncluded.Name = "trvIncluded";
            this.trvIncluded.SelectedImageIndex = 0;
            this.trvIncluded.Size = new System.Drawing.Size(305, 240);
            this.trvIncluded.TabIndex = 7;
            this.trvIncluded.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvIncluded_AfterSelect);
            // 
            // lblFilesOmitted
            // 
            this.lblFilesOmitted.Location = new System.Drawing.Point(357, 12);
            this.lblFilesOmitted.Name = "lblFilesOmitted";
            this.lblFilesOmitted.Size = new System.Drawing.Size(314, 20);
            this.lblFilesOmitted.TabIndex = 10;
            this.lblFilesOmitted.Text = "Files to omit from conversion output:";
            // 
            // lblFilesIncluded
            // 
            this.lblFilesIncluded.Location = new System.Drawing.Point(12, 12);
            this.lblFilesIncluded.Name = "lblFilesIncluded";
            this.lblFilesIncluded.Size = new System.Drawing.Size(339, 20);
            this.lblFilesIncluded.TabIndex = 6;
            this.lblFilesIncluded.Text = "Files to include in conversion output:";
            // 
            // frmCPPFileSelection
            // 
            this.AcceptButton = this.cmdContinue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(707, 364);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmdContinue);
            this.Controls.Add(this.cmdCancel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 256);
            this.Name = "frmCPPFileSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Conversion File Selection";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
