/*
 * Shows the referenced assemblies that could not be resolved and lets the user handle each one.
 * For each entry the user can load a dll or exe, ignore it for this conversion only, or ignore it
 * for all conversions, or the user can ignore everything at once. The constructor builds the list
 * from the unresolved references, skipping ignored names and storing each reference's framework
 * flag in the item's Tag for later loads. Loading a file also tries the remaining names in the
 * same folder, and the form closes itself once the list is empty. Every close goes through
 * OnFormClosing, which decides allAssembliesResolved from what is left in the list and from the
 * user's answer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using LorriVik;

using CSharpToCPlusPlusConverter.Controller;
namespace CSharpToCPlusPlus;

class frmAssemblyResolution : BaseForm
{
	private void cmdClose_Click(Object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// gets whether the conversion should go on with the assemblies as they are.
	/// </summary>
	public bool allAssembliesResolved => resolved;

	private void cmdAssemblyPath_Click(Object sender, System.EventArgs e)
	{
		BrowseForAssembly();
	}

	/// <summary>
	/// Runs on every close path: the Close button, Escape through CancelButton, or a close the form
	/// makes itself. With items left, resolved becomes true only after Ignore All or a Yes answer.
	/// The close itself is never cancelled here.
	/// </summary>
	protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
		if (lsvUnresolved.Items.Count > 0)
		{
			bool ignoreAndGoOn = ignoreAll;
			if (ignoreAndGoOn)
			{
				resolved = true;
			}
			else
			{
				bool ignoreAndGo = MessageBoxHelper.AskYesNo(this, "Some assemblies have not been resolved. Continue with the conversion anyway?", true);
				if (ignoreAndGo)
				{
					resolved = true;
				}
				else
				{
					resolved = false;
				}
			}
		}
		else
		{
			resolved = true;
		}
	}

	private void lsvUnresolved_DoubleClick(Object sender, System.EventArgs e)
	{
		BrowseForAssembly();
	}

	/// <summary>
	/// Needs exactly one selected item; the list does not allow multiple selection, so the only
	/// other case is none selected.
	/// </summary>
	private void BrowseForAssembly()
	{
		if (lsvUnresolved.SelectedItems.Count != 1)
		{
			MessageBoxHelper.Warn(this, "Select an assembly.");
			lsvUnresolved.Focus();
			return;
		}
		string _path = DialogHelper.SelectFile("Select the dll/exe for the assembly: " + lsvUnresolved.SelectedItems[0].Text, "Assemblies (*.dll;*.exe)|*.dll;*.exe", ".dll", "", "", this);
		if (_path.Length > 0)
		{
			try
			{
				// The finally block restores the cursor on every path, including after the catch.
				DialogHelper.ShowWaitCursor();
				ListViewItem selectedItem = lsvUnresolved.SelectedItems[0];
				string error = "";
				// The Tag always holds the bool framework flag stored by the constructor, so the
				// cast holds for every list item.
				if (ConversionEngine.Instance.AssemblyCache.TryLoadAssembly(_path, (bool)selectedItem.Tag, ref error, true))
				{
					txtAssemblyPath.Text = _path;
					lsvUnresolved.Items.Remove(selectedItem);
					// The resolved path is saved under the item's name for this project, and its
					// folder becomes the last assembly folder.
					ProjectSettings.SetAssemblyPath(project, selectedItem.Text, txtAssemblyPath.Text);
					AppSettings.LastAssemblyFolder = Path.GetDirectoryName(_path);
					string dname = Path.GetDirectoryName(_path);

				//resolve the other listed assemblies that are found in the same folder
					for (int i = 0;i < lsvUnresolved.Items.Count;i++)
					{
						// Other entries are tried in the chosen folder as name plus ".dll", and as
						// name plus ".exe" only when no dll exists. Example: picking
						// C:\libs\Foo.dll with "Bar" still listed tries C:\libs\Bar.dll, then
						// C:\libs\Bar.exe.
						string a = dname + Path.DirectorySeparatorChar.ToString() + lsvUnresolved.Items[i].Text + ".dll";
						if (File.Exists(a))
						{
							if (ConversionEngine.Instance.AssemblyCache.TryLoadAssembly(a, (bool)lsvUnresolved.Items[i].Tag, ref error, true))
							{
								// After RemoveAt the next item moves into index i, so i is stepped
								// back to avoid skipping it.
								lsvUnresolved.Items.RemoveAt(i);
								i--;
							}
							else if (error.Length > 0)
							{
								MessageBoxHelper.ShowError(error);
							}
						}
						else
						{
							a = dname + Path.DirectorySeparatorChar.ToString() + lsvUnresolved.Items[i].Text + ".exe";
							if (File.Exists(a))
							{
								if (ConversionEngine.Instance.AssemblyCache.TryLoadAssembly(a, (bool)lsvUnresolved.Items[i].Tag, ref error, true))
								{
									lsvUnresolved.Items.RemoveAt(i);
									i--;
								}
								else if (error.Length > 0)
								{
									MessageBoxHelper.ShowError(error);
								}
							}
						}
					}
					// An emptied list closes the form, and OnFormClosing then sets resolved to
					// true without asking.
					if (lsvUnresolved.Items.Count == 0)
					{
						MessageBoxHelper.ShowInfo("All assemblies have been addressed.");
						Close();
					}
				}
				else if (error.Length > 0)
				{
					MessageBoxHelper.ShowError(error);
				}
			}
			catch
			{
				// Any exception thrown while loading ends here with one generic warning that
				// points to the help topic.
				MessageBoxHelper.Warn(this, "The assembly selected could not be resolved. See the help file " + '\u0022' + "Assembly Resolution" + '\u0022' + " topic.");
			}
			finally
			{
				DialogHelper.RestoreCursor();
			}
		}
	}

	/// <summary>
	/// Opens the help topic; setting Cancel stops WinForms from switching the form into its default
	/// context-help mode.
	/// </summary>
	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		DialogHelper.ShowHelp("assembly-resolution");
		e.Cancel = true;
	}

	/// <summary>
	/// Only removes the item from the list; nothing is recorded, so the same reference can appear
	/// again in a later conversion.
	/// </summary>
	private void cmdIgnoreThisConversion_Click(Object sender, System.EventArgs e)
	{
		if (lsvUnresolved.SelectedItems.Count != 1)
		{
			MessageBoxHelper.Warn(this, "Select an assembly.");
			lsvUnresolved.Focus();
			return;
		}
		ListViewItem selectedItem = lsvUnresolved.SelectedItems[0];
		lsvUnresolved.Items.RemoveAt(selectedItem.Index);
		if (lsvUnresolved.Items.Count == 0)
		{
			MessageBoxHelper.ShowInfo("All assemblies have been addressed.");
			Close();
		}
	}

	/// <summary>
	/// Also passes the name to AssemblyHelper.IgnoreAssemblyForAllConversions before removing it
	/// from the list.
	/// </summary>
	private void cmdIgnoreForAllConversions_Click(Object sender, System.EventArgs e)
	{
		if (lsvUnresolved.SelectedItems.Count != 1)
		{
			MessageBoxHelper.Warn(this, "Select an assembly.");
			lsvUnresolved.Focus();
			return;
		}
		ListViewItem selectedItem = lsvUnresolved.SelectedItems[0];
		AssemblyHelper.IgnoreAssemblyForAllConversions(selectedItem.Text);
		lsvUnresolved.Items.RemoveAt(selectedItem.Index);
		if (lsvUnresolved.Items.Count == 0)
		{
			MessageBoxHelper.ShowInfo("All assemblies have been addressed.");
			Close();
		}
	}

	/// <summary>
	/// The flag must be set before Close, so that OnFormClosing skips the prompt and reports
	/// resolved even with items left.
	/// </summary>
	private void cmdIgnoreAllAndContinue_Click(Object sender, System.EventArgs e)
	{
		ignoreAll = true;
		Close();
	}

	/// <summary>
	/// resolved starts true and is reassigned on each close; ignoreAll is set only by the Ignore
	/// All button.
	/// </summary>
	private bool ignoreAll;
	private readonly string project;
	private readonly ListViewColumnSizer columnSizer;
	private bool resolved = true;

	/// <summary>
	/// creates a new instance of this form.
	/// </summary>
	/// <param name="project"></param>
	/// <param name="unresolvedRefs"></param>
	public frmAssemblyResolution(string project, string projectName, List<UnresolvedReference> unresolvedRefs, out bool noUnresolvedRefsToAddress) : base()
	{
		InitializeComponent();
		this.project = project;
		// The anchors are set after InitializeComponent so that the controls follow the resizable
		// form, which has a minimum size.
		this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.cmdIgnoreAllAndContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdIgnoreForAllConversions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdIgnoreThisConversion.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.lblIntro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.cmdAssemblyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.lblAssemblyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.txtAssemblyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lsvUnresolved.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

		// The out value stays false unless the filtered list ends up empty, which lets the caller
		// skip showing the form.
		noUnresolvedRefsToAddress = false;
		columnSizer = new ListViewColumnSizer(lsvUnresolved, this);
		if (projectName.Length > 0)
		{
			Text = Text + " in " + projectName;
		}
		lblIntro.Text = "Some referenced assemblies could not be resolved. For the best possible conversion, specify the path where " + App.ProductName + " can find the following assemblies referenced by the original project.";

		foreach (UnresolvedReference unresolvedRef in unresolvedRefs)
		{
			string referenceName;
			string referencePath;
			bool isFramework;
			unresolvedRef.GetDetails(out referenceName, out referencePath, out isFramework);
			// Names for which AssemblyHelper.IsIgnoredAssembly returns true never reach the list.
			if (!AssemblyHelper.IsIgnoredAssembly(referenceName))
			{
				ListViewItem item = new ListViewItem();
				// The item shows the reference name, or the path when the name is empty; if both
				// are empty the text stays empty.
				if (referenceName.Length > 0)
				{
					item.Text = referenceName;
				}
				else if (referencePath.Length > 0)
				{
					item.Text = referencePath;
				}
				item.Tag = isFramework;
				lsvUnresolved.Items.Add(item);
			}
		}
		// Sorts ascending, as set by the Sorting property; a single entry is preselected so that
		// Browse works at once.
		lsvUnresolved.Sort();
		if (lsvUnresolved.Items.Count == 1)
		{
			lsvUnresolved.Items[0].Selected = true;
		}
		else if (lsvUnresolved.Items.Count == 0)
		{
			noUnresolvedRefsToAddress = true;
		}
		//disable the buttons until the user selects something
		cmdIgnoreForAllConversions.Enabled = false;
		cmdIgnoreThisConversion.Enabled = false;
	}

	/// <summary>
	/// Stays false until the form is first shown, so resizes during construction and loading skip
	/// the column sizing; OnLoad sizes the columns once.
	/// </summary>
	bool showing;
	protected override void OnShown(System.EventArgs e)
	{
		base.OnShown(e);
		showing = true;
	}

	protected override void OnResize(System.EventArgs e)
	{
		base.OnResize(e);
		if (showing)
		{
			if (columnSizer != null)
			{
				columnSizer.ResizeColumns();
			}
			this.Invalidate();
		}
	}

	protected override void OnLoad(System.EventArgs e)
	{
		base.OnLoad(e);
		if (columnSizer != null)
		{
			columnSizer.ResizeColumns();
		}
	}



	/// <summary>
	/// Both ignore buttons act on one selected item, so they are enabled only when exactly one item
	/// is selected.
	/// </summary>
	private void lsvUnresolved_SelectedIndexChanged(Object sender, System.EventArgs e)
	{
		cmdIgnoreForAllConversions.Enabled = lsvUnresolved.SelectedItems.Count == 1;
		cmdIgnoreThisConversion.Enabled = lsvUnresolved.SelectedItems.Count == 1;
	}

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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssemblyResolution));
		this.cmdClose = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.cmdIgnoreAllAndContinue = new System.Windows.Forms.Button();
		this.cmdIgnoreForAllConversions = new System.Windows.Forms.Button();
		this.cmdIgnoreThisConversion = new System.Windows.Forms.Button();
		this.lblIntro = new System.Windows.Forms.Label();
		this.cmdAssemblyPath = new System.Windows.Forms.Button();
		this.lblAssemblyPath = new System.Windows.Forms.Label();
		this.txtAssemblyPath = new System.Windows.Forms.TextBox();
		this.colAssemblyName = new System.Windows.Forms.ColumnHeader();
		this.lsvUnresolved = new System.Windows.Forms.ListView();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
	//
	//cmdClose
	//
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(553, 385);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(100, 32);
		this.cmdClose.TabIndex = 8;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
	//
	//panel1
	//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {this.cmdIgnoreAllAndContinue, this.cmdIgnoreForAllConversions, this.cmdIgnoreThisConversion, this.lblIntro, this.cmdAssemblyPath, this.lblAssemblyPath, this.txtAssemblyPath, this.lsvUnresolved});
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(638, 359);
		this.panel1.TabIndex = 0;
	//
	//cmdIgnoreAllAndContinue
	//
		this.cmdIgnoreAllAndContinue.Location = new System.Drawing.Point(426, 314);
		this.cmdIgnoreAllAndContinue.Name = "cmdIgnoreAllAndContinue";
		this.cmdIgnoreAllAndContinue.Size = new System.Drawing.Size(200, 32);
		this.cmdIgnoreAllAndContinue.TabIndex = 15;
		this.cmdIgnoreAllAndContinue.Text = "Ignore All and &Continue";
		this.cmdIgnoreAllAndContinue.UseVisualStyleBackColor = true;
		this.cmdIgnoreAllAndContinue.Click += new System.EventHandler(this.cmdIgnoreAllAndContinue_Click);
	//
	//cmdIgnoreForAllConversions
	//
		this.cmdIgnoreForAllConversions.Location = new System.Drawing.Point(219, 314);
		this.cmdIgnoreForAllConversions.Name = "cmdIgnoreForAllConversions";
		this.cmdIgnoreForAllConversions.Size = new System.Drawing.Size(200, 32);
		this.cmdIgnoreForAllConversions.TabIndex = 14;
		this.cmdIgnoreForAllConversions.Text = "Ignore - &All Conversions";
		this.cmdIgnoreForAllConversions.UseVisualStyleBackColor = true;
		this.cmdIgnoreForAllConversions.Click += new System.EventHandler(this.cmdIgnoreForAllConversions_Click);
	//
	//cmdIgnoreThisConversion
	//
		this.cmdIgnoreThisConversion.Location = new System.Drawing.Point(12, 314);
		this.cmdIgnoreThisConversion.Name = "cmdIgnoreThisConversion";
		this.cmdIgnoreThisConversion.Size = new System.Drawing.Size(200, 32);
		this.cmdIgnoreThisConversion.TabIndex = 13;
		this.cmdIgnoreThisConversion.Text = "Ignore - &This Conversion";
		this.cmdIgnoreThisConversion.UseVisualStyleBackColor = true;
		this.cmdIgnoreThisConversion.Click += new System.EventHandler(this.cmdIgnoreThisConversion_Click);
	//
	//lblIntro
	//
		this.lblIntro.Location = new System.Drawing.Point(12, 12);
		this.lblIntro.Name = "lblIntro";
		this.lblIntro.Size = new System.Drawing.Size(620, 62);
		this.lblIntro.TabIndex = 8;
		this.lblIntro.Text = resources.GetString("lblIntro.Text");
	//
	//cmdAssemblyPath
	//
		this.cmdAssemblyPath.Location = new System.Drawing.Point(526, 274);
		this.cmdAssemblyPath.Name = "cmdAssemblyPath";
		this.cmdAssemblyPath.Size = new System.Drawing.Size(100, 32);
		this.cmdAssemblyPath.TabIndex = 12;
		this.cmdAssemblyPath.Text = "&Browse...";
		this.cmdAssemblyPath.UseVisualStyleBackColor = true;
		this.cmdAssemblyPath.Click += new System.EventHandler(this.cmdAssemblyPath_Click);
	//
	//lblAssemblyPath
	//
		this.lblAssemblyPath.Location = new System.Drawing.Point(12, 252);
		this.lblAssemblyPath.Name = "lblAssemblyPath";
		this.lblAssemblyPath.Size = new System.Drawing.Size(200, 20);
		this.lblAssemblyPath.TabIndex = 10;
		this.lblAssemblyPath.Text = "Assembly path";
	//
	//txtAssemblyPath
	//
		this.txtAssemblyPath.Location = new System.Drawing.Point(12, 277);
		this.txtAssemblyPath.Name = "txtAssemblyPath";
		this.txtAssemblyPath.ReadOnly = true;
		this.txtAssemblyPath.Size = new System.Drawing.Size(508, 27);
		this.txtAssemblyPath.TabIndex = 11;
	//
	//lsvUnresolved
	//
		this.lsvUnresolved.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colAssemblyName});
		this.lsvUnresolved.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvUnresolved.Location = new System.Drawing.Point(12, 81);
		this.lsvUnresolved.MultiSelect = false;
		this.lsvUnresolved.Name = "lsvUnresolved";
		this.lsvUnresolved.Size = new System.Drawing.Size(614, 150);
		this.lsvUnresolved.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvUnresolved.TabIndex = 9;
		this.lsvUnresolved.UseCompatibleStateImageBehavior = false;
		this.lsvUnresolved.View = System.Windows.Forms.View.Details;
		this.lsvUnresolved.SelectedIndexChanged += new System.EventHandler(this.lsvUnresolved_SelectedIndexChanged);
		this.lsvUnresolved.DoubleClick += new System.EventHandler(this.lsvUnresolved_DoubleClick);
	//
	//colAssemblyName
	//
		this.colAssemblyName.Text = "Unresolved Assembly References";
		this.colAssemblyName.Width = 545;
	//
	//frmAssemblyResolution
	//
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(668, 430);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdClose);
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(686, 300);
		this.Name = "frmAssemblyResolution";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Resolution of Referenced Assemblies";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}

	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button cmdIgnoreForAllConversions;
	private System.Windows.Forms.Button cmdIgnoreThisConversion;
	private System.Windows.Forms.Label lblIntro;
	private System.Windows.Forms.Button cmdAssemblyPath;
	private System.Windows.Forms.Label lblAssemblyPath;
	private System.Windows.Forms.TextBox txtAssemblyPath;
	private System.Windows.Forms.ColumnHeader colAssemblyName;
	private System.Windows.Forms.ListView lsvUnresolved;
	private System.Windows.Forms.Button cmdIgnoreAllAndContinue;

	#endregion

}
