/*
 * Lets the user choose which shared assemblies and SDKs the converter assumes, on three tabs. The
 * first tab picks the target for snippet and folder conversion: .NET Framework with a checked list
 * of assemblies, or .NET Core with one default SDK. The other two tabs edit the CoreSDKInfos and
 * FrameworkSDKInfos dictionaries, keyed by SDK name, in place as the user adds or deletes SDKs and
 * ticks assemblies. Only cmdOK_Click writes the target, the checked names and the default SDK back
 * to Options and CSToCppConverter, clears the converter caches and saves both dictionaries. The
 * resizing flag holds back column auto-sizing until the form has been shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmAssumedAssemblies : BaseForm
{
	/// <summary>
	/// Per-SDK settings keyed by SDK name and filled from CSToCppConverter in the constructor; the
	/// handlers add, remove and edit entries directly, and cmdOK_Click saves them.
	/// </summary>
	private readonly Dictionary<string, DotNetCoreSDKInfo> CoreSDKInfos;
	private readonly Dictionary<string, DotNetFrameworkSDKInfo> FrameworkSDKInfos;

	/// <summary>
	/// Helpers bound to the two two-column SDK lists, called from OnLoad and OnResize to refit
	/// their columns.
	/// </summary>
	private readonly frmAutoResizeColumn CoreSDKInfosAutoSize;
	private readonly frmAutoResizeColumn AssumedDotNetCoreSDKsAutoSize;

	/// <summary>
	/// False until OnShown runs, so Resize events raised while the form is built and loaded skip
	/// the column refit.
	/// </summary>
	private bool resizing;

	private IContainer components;
	private Button cmdCancel;
	private Button cmdOK;
	private TabControl tabControl1;
	private TabPage tabSnippetAndFolderConversion;
	private RadioButton optDotNetFrameworkAssemblies;
	private RadioButton optDotNetCoreAssemblies;
	private Label lblSnippetAndFolderAssembliesDotNetFramework;
	private TabPage tabNETCoreSDKProjects;
	private Label lblAlwaysResolvedForCoreProjectConversions;
	private Button cmdDeleteDotNetCoreProjectSDK;
	private Button cmdAddDotNetCoreProjectSDK;
	private ListView lsvDotNetCoreProjectSDKs;
	private ColumnHeader colCoreSDKFolder;
	private Label lblResolveCoreAssembliesForSDK;
	private Label lblDotNetCoreSDKProjects;
	private TabPage tabNETFrameworkSDKProjects;
	private Label lblDotNetFrameworkProjectSDKs;
	private Button cmdDeleteDotNetFrameworkProjectSDK;
	private Button cmdAddDotNetFrameworkProjectSDK;
	private ListView lsvDotNetFrameworkProjectSDKs;
	private ColumnHeader colFrameworkSDKName;
	private Label lblResolveFrameworkAssembliesForSDK;
	private Label lblAlwaysResolvedForFrameworkProjectConversions;
	private Label lblAlwaysIncludedForSnippetAndFolderDotNetFramework;
	private CheckedListBox clbDotNetFrameworkAssembliesForSDK;
	private CheckedListBox clbDotNetCoreAssembliesForSDK;
	private Button cmdCoreSDKAssembliesSelectNone;
	private Button cmdCoreSDKAssembliesSelectAll;
	private Button cmdFrameworkSDKAssembliesSelectNone;
	private Button cmdFrameworkSDKAssembliesSelectAll;
	private ColumnHeader colCoreSDKName;
	private Label lblSnippetAndFolderAssembliesDotNetCore;
	private CheckedListBox clbSnippetAndFolderAssembliesDotNetFramework;
	private ListView lsvSnippetAndFolderNetCoreSDK;
	private ColumnHeader colSnippetSDKName;
	private ColumnHeader colSnippetSDKFolder;
	private Button cmdSnippetAndFolderGACAssembliesSelectNone;
	private Button cmdSnippetAndFolderGACAssembliesSelectAll;
	private Label lblSystemPrivateCoreLibAlwaysResolved;

	/// <summary>
	/// Builds the controls, then sets anchors in code so the tab control grows with the form while
	/// OK and Cancel stay at the bottom right. Then it fills every list from the converter's
	/// current settings.
	/// </summary>
	public frmAssumedAssemblies()
	{
		InitializeComponent();

		Text = "Default Shared Assemblies";

		tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

		lblAlwaysIncludedForSnippetAndFolderDotNetFramework.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lblSnippetAndFolderAssembliesDotNetFramework.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		clbSnippetAndFolderAssembliesDotNetFramework.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lblSnippetAndFolderAssembliesDotNetCore.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lsvSnippetAndFolderNetCoreSDK.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		lblDotNetCoreSDKProjects.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lsvDotNetCoreProjectSDKs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lblResolveCoreAssembliesForSDK.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lblAlwaysResolvedForCoreProjectConversions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lblSystemPrivateCoreLibAlwaysResolved.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		clbDotNetCoreAssembliesForSDK.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdCoreSDKAssembliesSelectNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdCoreSDKAssembliesSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		lblDotNetFrameworkProjectSDKs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lsvDotNetFrameworkProjectSDKs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lblResolveFrameworkAssembliesForSDK.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		lblAlwaysResolvedForFrameworkProjectConversions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		clbDotNetFrameworkAssembliesForSDK.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdFrameworkSDKAssembliesSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdFrameworkSDKAssembliesSelectNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

		CoreSDKInfosAutoSize = new frmAutoResizeColumn(lsvDotNetCoreProjectSDKs, this);
		AssumedDotNetCoreSDKsAutoSize = new frmAutoResizeColumn(lsvSnippetAndFolderNetCoreSDK, this);

		// An empty SDK folder path means no .NET Core shared folder was found, so the Core option
		// is labelled as such and cannot be chosen.
		if (Program.DotNetCoreProjectSdkFolder.Length == 0)
		{
			optDotNetCoreAssemblies.Text += " - the .NET Core shared assembly folder is not found";
			optDotNetCoreAssemblies.Enabled = false;
		}

		var resolvedRuntimeAssemblyFileNames = CSToCppConverter.ResolvedDotNetCoreAssemblyFileNames;
		// Each .NET Framework assembly name is listed, and it starts checked only if it is in the
		// converter's resolved list, so the dialog opens showing the saved choice.
		foreach (string file in Program.DotNetFrameworkAssemblyFileNames)
		{
			if (resolvedRuntimeAssemblyFileNames.Contains(file))
			{
				clbSnippetAndFolderAssembliesDotNetFramework.Items.Add(file, true);
			}
			else
			{
				clbSnippetAndFolderAssembliesDotNetFramework.Items.Add(file, false);
			}
		}

		IReadOnlyDictionary<string, DotNetCoreSDKInfo> defaultSDKInfos = CSToCppConverter.DotNetCoreDefaultSDKInfos;
		// Lists every default .NET Core SDK with its directory and preselects the row whose name
		// matches the current default SDK; if none matches, no row is selected.
		foreach (string sdk in defaultSDKInfos.Keys)
		{
			var item = new ListViewItem();
			item.Text = sdk;
			item.SubItems.Add(defaultSDKInfos[sdk].SdkDirectory);
			lsvSnippetAndFolderNetCoreSDK.Items.Add(item);
			if (CSToCppConverter.DefaultDotNetCoreSDK.SdkName == sdk)
			{
				item.Selected = true;
			}
		}

		// Assumed Shared Assemblies
		if (Options.GlobalInstance.DefaultAssemblyReferenceTarget == DotNetAssemblyReferenceType.DotNetFramework)
		{
			optDotNetFrameworkAssemblies.Checked = true;
		}
		else if (Options.GlobalInstance.DefaultAssemblyReferenceTarget == DotNetAssemblyReferenceType.DotNetCore)
		{
			optDotNetCoreAssemblies.Checked = true;
		}

		CoreSDKInfos = CSToCppConverter.DotNetCoreSDKInfos;
		foreach (string sdk in CoreSDKInfos.Keys)
		{
			var item = new ListViewItem();
			item.Text = sdk;
			item.SubItems.Add(CoreSDKInfos[sdk].SdkDirectory);
			lsvDotNetCoreProjectSDKs.Items.Add(item);
		}
		// Splits the list width 38/58 between name and folder; at the designer width of 688 that
		// gives 261 and 399 pixels, 660 in all.
		lsvDotNetCoreProjectSDKs.Columns[0].Width = (int) (lsvDotNetCoreProjectSDKs.Width * 0.38);
		lsvDotNetCoreProjectSDKs.Columns[1].Width = (int) (lsvDotNetCoreProjectSDKs.Width * 0.58);

		// No SDK row is selected yet, so delete and select-all/none stay off until the
		// SelectedIndexChanged handler turns them on.
		cmdDeleteDotNetCoreProjectSDK.Enabled = false;
		cmdCoreSDKAssembliesSelectAll.Enabled = false;
		cmdCoreSDKAssembliesSelectNone.Enabled = false;

		FrameworkSDKInfos = CSToCppConverter.DotNetFrameworkSDKInfos;
		foreach (string sdk in FrameworkSDKInfos.Keys)
		{
			lsvDotNetFrameworkProjectSDKs.Items.Add(new ListViewItem(sdk));
		}
		// The single name column takes 95% of the width, 653 pixels at a width of 688.
		lsvDotNetFrameworkProjectSDKs.Columns[0].Width = (int) (lsvDotNetFrameworkProjectSDKs.Width * 0.95);

		cmdDeleteDotNetFrameworkProjectSDK.Enabled = false;
		cmdFrameworkSDKAssembliesSelectAll.Enabled = false;
		cmdFrameworkSDKAssembliesSelectNone.Enabled = false;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// From here on, each resize refits the columns of the list on the visible tab.
		resizing = true;
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		if (resizing)
		{
			// Only the visible tab's list is refitted; the Framework tab has no auto-size helper.
			if (tabControl1.SelectedTab == tabSnippetAndFolderConversion)
			{
				if (AssumedDotNetCoreSDKsAutoSize != null)
				{
					AssumedDotNetCoreSDKsAutoSize.AutoResizeColumn();
				}
			}
			else if (tabControl1.SelectedTab == tabNETCoreSDKProjects)
			{
				if (CoreSDKInfosAutoSize != null)
				{
					CoreSDKInfosAutoSize.AutoResizeColumn();
				}
			}
			this.Invalidate();
		}
	}

	/// <summary>
	/// The snippet tab is selected first (SelectedIndex 0), so its list is fitted once on load,
	/// before any resize.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		if (AssumedDotNetCoreSDKsAutoSize != null)
		{
			AssumedDotNetCoreSDKsAutoSize.AutoResizeColumn();
		}
	}

	/// <summary>
	/// Stores every choice in a fixed order: target, checked assemblies, default SDK, cache
	/// clearing, then saving both SDK dictionaries. The caches are cleared after the new settings
	/// are stored.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e)
	{
		if (optDotNetFrameworkAssemblies.Checked)
		{
			Options.GlobalInstance.DefaultAssemblyReferenceTarget = DotNetAssemblyReferenceType.DotNetFramework;
		}
		else if (optDotNetCoreAssemblies.Checked)
		{
			Options.GlobalInstance.DefaultAssemblyReferenceTarget = DotNetAssemblyReferenceType.DotNetCore;
		}

		// CheckedItems is read in list order. Checked names are collected whatever target is
		// chosen, even when the Framework list is disabled.
		List<string> checkedItems = new List<string>();
		for (int index = 0; index < clbSnippetAndFolderAssembliesDotNetFramework.CheckedItems.Count; index++)
		{
			checkedItems.Add(clbSnippetAndFolderAssembliesDotNetFramework.CheckedItems[index].ToString());
		}
		CSToCppConverter.SetResolvedDotNetCoreAssemblyFileNames(checkedItems);

		// With no SDK row selected, the default .NET Core SDK is left unchanged.
		if (lsvSnippetAndFolderNetCoreSDK.SelectedItems.Count > 0)
		{
			CSToCppConverter.SetDefaultDotNetCoreSDKInfo(lsvSnippetAndFolderNetCoreSDK.SelectedItems[0].Text);
		}

		AppState.Instance.Converter.ClearAssemblyCache();
		AppState.Instance.Converter.ClearSDKCache();

		CSToCppConverter.SaveDotNetCoreSDKInfos(CoreSDKInfos);
		CSToCppConverter.SaveDotNetFrameworkSDKInfos(FrameworkSDKInfos);

		// cmdOK has no DialogResult set in the designer, so it is set here before closing.
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		// The Cancel button's designer DialogResult is Cancel, and nothing is stored. Edits
		// already made to the two SDK dictionaries are not saved through this form.
		Close();
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		frmHelp.TrySelectHelpSection("default-shared-assemblies");
		// Cancelling the event keeps the form out of the standard context-help mode once the help
		// section has been opened.
		e.Cancel = true;
	}

	private void optDotNetFrameworkAssemblies_CheckedChanged(object sender, EventArgs e)
	{
		UpdateCheckBoxesEnabled();
	}

	private void optDotNetCoreAssemblies_CheckedChanged(object sender, EventArgs e)
	{
		UpdateCheckBoxesEnabled();
	}

	/// <summary>
	/// Enables only the controls that belong to the checked option. Both radio handlers call this,
	/// because one option changing also changes the other.
	/// </summary>
	private void UpdateCheckBoxesEnabled()
	{
		lblAlwaysIncludedForSnippetAndFolderDotNetFramework.Enabled = optDotNetFrameworkAssemblies.Checked;
		lblSnippetAndFolderAssembliesDotNetFramework.Enabled = optDotNetFrameworkAssemblies.Checked;
		clbSnippetAndFolderAssembliesDotNetFramework.Enabled = optDotNetFrameworkAssemblies.Checked;
		cmdSnippetAndFolderGACAssembliesSelectAll.Enabled = optDotNetFrameworkAssemblies.Checked;
		cmdSnippetAndFolderGACAssembliesSelectNone.Enabled = optDotNetFrameworkAssemblies.Checked;

		lblSnippetAndFolderAssembliesDotNetCore.Enabled = optDotNetCoreAssemblies.Checked;
		lsvSnippetAndFolderNetCoreSDK.Enabled = optDotNetCoreAssemblies.Checked;
	}

	/// <summary>
	/// Changes only the check boxes; the checked names are read when OK is clicked.
	/// </summary>
	private void cmdSnippetAndFolderGACAssembliesSelectAll_Click(object sender, EventArgs e)
	{
		for (int i = 0; i < clbSnippetAndFolderAssembliesDotNetFramework.Items.Count; ++i)
		{
			clbSnippetAndFolderAssembliesDotNetFramework.SetItemCheckState(i, CheckState.Checked);
		}
	}

	private void cmdSnippetAndFolderGACAssembliesSelectNone_Click(object sender, EventArgs e)
	{
		for (int i = 0; i < clbSnippetAndFolderAssembliesDotNetFramework.Items.Count; ++i)
		{
			clbSnippetAndFolderAssembliesDotNetFramework.SetItemCheckState(i, CheckState.Unchecked);
		}
	}

	/// <summary>
	/// Passes the names already listed to the add dialog. It then trims the values it returns
	/// before they go into the list and into CoreSDKInfos.
	/// </summary>
	private void cmdAddDotNetCoreProjectSDK_Click(object sender, EventArgs e)
	{
		List<string> names = new List<string>();
		foreach (ListViewItem item in lsvDotNetCoreProjectSDKs.Items)
		{
			names.Add(item.Text);
		}

		using (var dialog = new frmAddCoreSDK(names))
		{
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				string sdkName = dialog.NewCoreSDKFolder;
				string sdkDirectory = dialog.NewCoreSDKDirectory;

				// Keeps only the last path segment, so a directory ending in "...\Foo.Sdk" is
				// stored as "Foo.Sdk".
				int index = sdkDirectory.LastIndexOf(Path.DirectorySeparatorChar);
				if (index > -1)
				{
					sdkDirectory = sdkDirectory.Substring(index + 1);
				}
				// Cuts the name at the first '/', for example "My.Sdk/extra" becomes "My.Sdk".
				index = sdkName.IndexOf('/');
				if (index > -1)
				{
					sdkName = sdkName.Substring(0, index);
				}

				// A name the validator rejects is kept only if the user chooses Continue; a false
				// result from the message box leaves the list and dictionary unchanged.
				if (!SdkValidator.LooksLikeDotNetSdk(sdkName))
				{
					if (!MessageBoxHelper.Show(this, sdkName + " does not look like a typical shared .NET Core SDK (e.g., Microsoft.NET.Sdk). Continue?", showContinueCancelButtons: true))
					{
						return; // Must have clicked "Cancel".
					}
				}
				{
					// The list row is always added, but the dictionary entry only when the name is
					// new, so an existing name keeps its current info.
					ListViewItem item = new ListViewItem();
					item.Text = sdkName;
					item.SubItems.Add(sdkDirectory);
					lsvDotNetCoreProjectSDKs.Items.Add(item);
				}

				if (!CoreSDKInfos.TryGetValue(sdkName, out _))
				{
					CoreSDKInfos.Add(sdkName, new DotNetCoreSDKInfo(sdkName, sdkDirectory));
				}
			}
		}
	}

	private void cmdDeleteDotNetCoreProjectSDK_Click(object sender, EventArgs e)
	{
		// The list has MultiSelect off, so this runs only when exactly one row is selected.
		if (lsvDotNetCoreProjectSDKs.SelectedItems.Count == 1)
		{
			string sdkName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;

			// These four built-in SDK names cannot be deleted; the user is told and nothing
			// changes.
			if (sdkName == "Microsoft.NET.Sdk" || sdkName == "Microsoft.NET.Sdk - WindowsForms" || sdkName == "Microsoft.NET.Sdk - WPF" || sdkName == "Microsoft.NET.Sdk.Web")
			{
				MessageBoxHelper.Show(this, "The SDK '" + sdkName + "' must remain in the SDK list.");
				return;
			}

			if (CoreSDKInfos.TryGetValue(sdkName, out _))
			{
				CoreSDKInfos.Remove(sdkName);
			}
			// The dictionary entry is removed before the row. The assembly list is then emptied
			// because it belonged to the deleted row.
			lsvDotNetCoreProjectSDKs.Items.RemoveAt(lsvDotNetCoreProjectSDKs.SelectedIndices[0]);
			cmdDeleteDotNetCoreProjectSDK.Enabled = false;
			clbDotNetCoreAssembliesForSDK.Items.Clear();
		}
	}

	/// <summary>
	/// Rebuilds the assembly check list for the selected SDK between BeginUpdate and EndUpdate, so
	/// the list is not redrawn item by item.
	/// </summary>
	private void lsvDotNetCoreProjectSDKs_SelectedIndexChanged(object sender, EventArgs e)
	{
		clbDotNetCoreAssembliesForSDK.BeginUpdate();
		clbDotNetCoreAssembliesForSDK.Items.Clear();
		if (lsvDotNetCoreProjectSDKs.SelectedItems.Count == 0)
		{
			cmdDeleteDotNetCoreProjectSDK.Enabled = false;
			cmdCoreSDKAssembliesSelectAll.Enabled = false;
			cmdCoreSDKAssembliesSelectNone.Enabled = false;
		}
		else
		{
			cmdDeleteDotNetCoreProjectSDK.Enabled = true;
			cmdCoreSDKAssembliesSelectAll.Enabled = true;
			cmdCoreSDKAssembliesSelectNone.Enabled = true;

			// If the selected name has no dictionary entry, the list stays empty while the three
			// buttons stay enabled.
			string sdkName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;
			if (CoreSDKInfos.TryGetValue(sdkName, out DotNetCoreSDKInfo sdkInfo))
			{
				// Candidate assemblies come from the SDK's name and stored directory; each starts
				// checked if it is already in that SDK's RuntimeAssemblyReferences.
				IReadOnlyList<string> secondaryCoreAssemblies = Program.GetDotNetCoreSDKAssemblyFileNames(sdkName, CoreSDKInfos[sdkName].SdkDirectory);
				foreach (string item in secondaryCoreAssemblies)
				{
					if (sdkInfo.RuntimeAssemblyReferences.Contains(item))
					{
						clbDotNetCoreAssembliesForSDK.Items.Add(item, true);
					}
					else
					{
						clbDotNetCoreAssembliesForSDK.Items.Add(item, false);
					}
				}

				// The buttons are reset by candidate count; an SDK with 0 assemblies leaves Select
				// All and Select None disabled.
				cmdCoreSDKAssembliesSelectAll.Enabled = secondaryCoreAssemblies.Count > 0;
				cmdCoreSDKAssembliesSelectNone.Enabled = secondaryCoreAssemblies.Count > 0;
			}
		}
		clbDotNetCoreAssembliesForSDK.EndUpdate();
	}

	/// <summary>
	/// With CheckOnClick, a click selects an item and toggles its check. This copies the selected
	/// item's check state into the SDK's RuntimeAssemblyReferences, and the Contains guards keep
	/// the list free of duplicates.
	/// </summary>
	private void clbDotNetCoreAssembliesForSDK_SelectedValueChanged(object sender, EventArgs e)
	{
		string sdkName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;
		if (CoreSDKInfos.ContainsKey(sdkName))
		{
			bool itemChecked = clbDotNetCoreAssembliesForSDK.CheckedItems.Contains(clbDotNetCoreAssembliesForSDK.SelectedItem);
			string assemblyFileName = clbDotNetCoreAssembliesForSDK.SelectedItem.ToString();

			if (itemChecked)
			{
				if (!CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Add(assemblyFileName);
				}
			}
			else
			{
				if (CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Remove(assemblyFileName);
				}
			}
		}
	}

	/// <summary>
	/// Same flow as the .NET Core add, but the dialog asks only for a name, and there is no
	/// directory to trim.
	/// </summary>
	private void cmdAddDotNetFrameworkProjectSDK_Click(object sender, EventArgs e)
	{
		List<string> names = new List<string>();
		foreach (ListViewItem item in lsvDotNetFrameworkProjectSDKs.Items)
		{
			names.Add(item.Text);
		}

		using (var dialog = new frmGenericAddDialog("Add a .NET Project SDK", "SDK name", names, false))
		{
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				string netSDK = dialog.NewEntryName;

				int index = netSDK.IndexOf('/');
				if (index > -1)
				{
					netSDK = netSDK.Substring(0, index);
				}

				if (!SdkValidator.LooksLikeDotNetSdk(netSDK))
				{
					if (!MessageBoxHelper.Show(this, netSDK + " does not look like a typical shared .NET SDK (e.g., Microsoft.NET.Sdk). Continue?", showContinueCancelButtons: true))
					{
						return; // Must have clicked "Cancel".
					}
				}
				{
					ListViewItem item = new ListViewItem(netSDK);
					lsvDotNetFrameworkProjectSDKs.Items.Add(item);
				}

				// As with the Core list, a repeated name adds a row but leaves the existing
				// dictionary entry as it is.
				if (!FrameworkSDKInfos.TryGetValue(netSDK, out _))
				{
					FrameworkSDKInfos.Add(netSDK, new DotNetFrameworkSDKInfo(netSDK));
				}
			}
		}
	}

	private void cmdDeleteDotNetFrameworkProjectSDK_Click(object sender, EventArgs e)
	{
		if (lsvDotNetFrameworkProjectSDKs.SelectedItems.Count == 1)
		{
			string sdkName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;

			// Only "Microsoft.NET.Sdk" is protected in the Framework list.
			if (sdkName == "Microsoft.NET.Sdk" )
			{
				MessageBoxHelper.Show(this, "The SDK '" + sdkName + "' must remain in the SDK list.");
				return;
			}

			if (FrameworkSDKInfos.TryGetValue(sdkName, out _))
			{
				FrameworkSDKInfos.Remove(sdkName);
			}

			lsvDotNetFrameworkProjectSDKs.Items.RemoveAt(lsvDotNetFrameworkProjectSDKs.SelectedIndices[0]);
			cmdDeleteDotNetFrameworkProjectSDK.Enabled = false;
			clbDotNetFrameworkAssembliesForSDK.Items.Clear();
		}
	}

	private void lsvDotNetFrameworkProjectSDKs_SelectedIndexChanged(object sender, EventArgs e)
	{
		clbDotNetFrameworkAssembliesForSDK.BeginUpdate();
		clbDotNetFrameworkAssembliesForSDK.Items.Clear();
		if (lsvDotNetFrameworkProjectSDKs.SelectedItems.Count == 0)
		{
			cmdDeleteDotNetFrameworkProjectSDK.Enabled = false;
			cmdFrameworkSDKAssembliesSelectAll.Enabled = false;
			cmdFrameworkSDKAssembliesSelectNone.Enabled = false;
		}
		else
		{
			cmdDeleteDotNetFrameworkProjectSDK.Enabled = true;
			cmdFrameworkSDKAssembliesSelectAll.Enabled = true;
			cmdFrameworkSDKAssembliesSelectNone.Enabled = true;

			string sdkName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;
			if (FrameworkSDKInfos.TryGetValue(sdkName, out DotNetFrameworkSDKInfo sdkInfo))
			{
				// Every Framework SDK offers the same candidate list, the program-wide .NET
				// Framework assembly names, checked where that SDK already references them.
				IReadOnlyList<string> primaryNetFrameworkAssemblies = Program.DotNetFrameworkAssemblyFileNames;
				foreach (string item in primaryNetFrameworkAssemblies)
				{
					if (sdkInfo.RuntimeAssemblyReferences.Contains(item))
					{
						clbDotNetFrameworkAssembliesForSDK.Items.Add(item, true);
					}
					else
					{
						clbDotNetFrameworkAssembliesForSDK.Items.Add(item, false);
					}
				}

				cmdFrameworkSDKAssembliesSelectAll.Enabled = primaryNetFrameworkAssemblies.Count > 0;
				cmdFrameworkSDKAssembliesSelectNone.Enabled = primaryNetFrameworkAssemblies.Count > 0;
			}
		}
		clbDotNetFrameworkAssembliesForSDK.EndUpdate();
	}

	/// <summary>
	/// Mirrors the Core handler: the selected item's check state decides whether its name is added
	/// to or removed from the SDK's references.
	/// </summary>
	private void clbDotNetFrameworkAssembliesForSDK_SelectedValueChanged(object sender, EventArgs e)
	{
		string sdkName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;
		if (FrameworkSDKInfos.ContainsKey(sdkName))
		{
			bool itemChecked = clbDotNetFrameworkAssembliesForSDK.CheckedItems.Contains(clbDotNetFrameworkAssembliesForSDK.SelectedItem);
			string assemblyFileName = clbDotNetFrameworkAssembliesForSDK.SelectedItem.ToString();
			if (itemChecked)
			{
				if (!FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Add(assemblyFileName);
				}
			}
			else
			{
				if (FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Remove(assemblyFileName);
				}
			}
		}
	}

	/// <summary>
	/// Sets each check box and updates RuntimeAssemblyReferences directly. Setting a check state
	/// does not change the selected item, so the SelectedValueChanged handler would not record it.
	/// </summary>
	private void cmdCoreSDKAssembliesSelectAll_Click(object sender, EventArgs e)
	{
		string sdkName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;
		if (CoreSDKInfos.ContainsKey(sdkName))
		{
			for (int i = 0; i < clbDotNetCoreAssembliesForSDK.Items.Count; ++i)
			{
				clbDotNetCoreAssembliesForSDK.SetItemCheckState(i, CheckState.Checked);
				string assemblyFileName = clbDotNetCoreAssembliesForSDK.Items[i].ToString();
				if (!CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Add(assemblyFileName);
				}
			}
		}
	}

	/// <summary>
	/// Unchecks every item and removes each name present from the selected SDK's references; names
	/// that are not shown in the list stay.
	/// </summary>
	private void cmdCoreSDKAssembliesSelectNone_Click(object sender, EventArgs e)
	{
		string sdkName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;
		if (CoreSDKInfos.ContainsKey(sdkName))
		{
			for (int i = 0; i < clbDotNetCoreAssembliesForSDK.Items.Count; ++i)
			{
				clbDotNetCoreAssembliesForSDK.SetItemCheckState(i, CheckState.Unchecked);
				string assemblyFileName = clbDotNetCoreAssembliesForSDK.Items[i].ToString();
				if (CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					CoreSDKInfos[sdkName].RuntimeAssemblyReferences.Remove(assemblyFileName);
				}
			}
		}
	}

	/// <summary>
	/// Same as the Core Select All, using the Framework list and dictionary.
	/// </summary>
	private void cmdFrameworkSDKAssembliesSelectAll_Click(object sender, EventArgs e)
	{
		string sdkName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;
		if (FrameworkSDKInfos.ContainsKey(sdkName))
		{
			for (int i = 0; i < clbDotNetFrameworkAssembliesForSDK.Items.Count; ++i)
			{
				clbDotNetFrameworkAssembliesForSDK.SetItemCheckState(i, CheckState.Checked);
				string assemblyFileName = clbDotNetFrameworkAssembliesForSDK.Items[i].ToString();
				if (!FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Add(assemblyFileName);
				}
			}
		}
	}

	/// <summary>
	/// Same as the Core Select None, for the Framework SDK.
	/// </summary>
	private void cmdFrameworkSDKAssembliesSelectNone_Click(object sender, EventArgs e)
	{
		string sdkName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;
		if (FrameworkSDKInfos.ContainsKey(sdkName))
		{
			for (int i = 0; i < clbDotNetFrameworkAssembliesForSDK.Items.Count; ++i)
			{
				clbDotNetFrameworkAssembliesForSDK.SetItemCheckState(i, CheckState.Unchecked);
				string assemblyFileName = clbDotNetFrameworkAssembliesForSDK.Items[i].ToString();
				if (FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Contains(assemblyFileName))
				{
					FrameworkSDKInfos[sdkName].RuntimeAssemblyReferences.Remove(assemblyFileName);
				}
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		// components is set only when designer-managed components exist, so the null check is
		// needed.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates and lays out every control. The constructor then overrides anchors, the window title
	/// and some column widths, so layout changes here may be replaced at run time.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new Button();
		this.cmdOK = new Button();
		this.tabControl1 = new TabControl();
		this.tabSnippetAndFolderConversion = new TabPage();
		this.cmdSnippetAndFolderGACAssembliesSelectNone = new Button();
		this.cmdSnippetAndFolderGACAssembliesSelectAll = new Button();
		this.clbSnippetAndFolderAssembliesDotNetFramework = new CheckedListBox();
		this.lsvSnippetAndFolderNetCoreSDK = new ListView();
		this.colSnippetSDKName = new ColumnHeader();
		this.colSnippetSDKFolder = new ColumnHeader();
		this.lblSnippetAndFolderAssembliesDotNetCore = new Label();
		this.lblAlwaysIncludedForSnippetAndFolderDotNetFramework = new Label();
		this.optDotNetFrameworkAssemblies = new RadioButton();
		this.optDotNetCoreAssemblies = new RadioButton();
		this.lblSnippetAndFolderAssembliesDotNetFramework = new Label();
		this.tabNETCoreSDKProjects = new TabPage();
		this.cmdCoreSDKAssembliesSelectNone = new Button();
		this.cmdCoreSDKAssembliesSelectAll = new Button();
		this.clbDotNetCoreAssembliesForSDK = new CheckedListBox();
		this.lblDotNetCoreSDKProjects = new Label();
		this.cmdDeleteDotNetCoreProjectSDK = new Button();
		this.cmdAddDotNetCoreProjectSDK = new Button();
		this.lsvDotNetCoreProjectSDKs = new ListView();
		this.colCoreSDKName = new ColumnHeader();
		this.colCoreSDKFolder = new ColumnHeader();
		this.lblResolveCoreAssembliesForSDK = new Label();
		this.lblAlwaysResolvedForCoreProjectConversions = new Label();
		this.tabNETFrameworkSDKProjects = new TabPage();
		this.cmdFrameworkSDKAssembliesSelectNone = new Button();
		this.cmdFrameworkSDKAssembliesSelectAll = new Button();
		this.clbDotNetFrameworkAssembliesForSDK = new CheckedListBox();
		this.lblDotNetFrameworkProjectSDKs = new Label();
		this.cmdDeleteDotNetFrameworkProjectSDK = new Button();
		this.cmdAddDotNetFrameworkProjectSDK = new Button();
		this.lsvDotNetFrameworkProjectSDKs = new ListView();
		this.colFrameworkSDKName = new ColumnHeader();
		this.lblResolveFrameworkAssembliesForSDK = new Label();
		this.lblAlwaysResolvedForFrameworkProjectConversions = new Label();
		this.lblSystemPrivateCoreLibAlwaysResolved = new Label();
		this.tabControl1.SuspendLayout();
		this.tabSnippetAndFolderConversion.SuspendLayout();
		this.tabNETCoreSDKProjects.SuspendLayout();
		this.tabNETFrameworkSDKProjects.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(631, 604);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 2;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new Point(526, 604);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(100, 32);
		this.cmdOK.TabIndex = 1;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		//
		// tabControl1
		//
		this.tabControl1.Appearance = TabAppearance.FlatButtons;
		this.tabControl1.Controls.Add(this.tabSnippetAndFolderConversion);
		this.tabControl1.Controls.Add(this.tabNETCoreSDKProjects);
		this.tabControl1.Controls.Add(this.tabNETFrameworkSDKProjects);
		this.tabControl1.Location = new Point(12, 12);
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new Size(723, 585);
		this.tabControl1.TabIndex = 0;
		//
		// tabSnippetAndFolderConversion
		//
		this.tabSnippetAndFolderConversion.BackColor = SystemColors.Window;
		this.tabSnippetAndFolderConversion.BorderStyle = BorderStyle.FixedSingle;
		this.tabSnippetAndFolderConversion.Controls.Add(this.cmdSnippetAndFolderGACAssembliesSelectNone);
		this.tabSnippetAndFolderConversion.Controls.Add(this.cmdSnippetAndFolderGACAssembliesSelectAll);
		this.tabSnippetAndFolderConversion.Controls.Add(this.clbSnippetAndFolderAssembliesDotNetFramework);
		this.tabSnippetAndFolderConversion.Controls.Add(this.lsvSnippetAndFolderNetCoreSDK);
		this.tabSnippetAndFolderConversion.Controls.Add(this.lblSnippetAndFolderAssembliesDotNetCore);
		this.tabSnippetAndFolderConversion.Controls.Add(this.lblAlwaysIncludedForSnippetAndFolderDotNetFramework);
		this.tabSnippetAndFolderConversion.Controls.Add(this.optDotNetFrameworkAssemblies);
		this.tabSnippetAndFolderConversion.Controls.Add(this.optDotNetCoreAssemblies);
		this.tabSnippetAndFolderConversion.Controls.Add(this.lblSnippetAndFolderAssembliesDotNetFramework);
		this.tabSnippetAndFolderConversion.Location = new Point(4, 32);
		this.tabSnippetAndFolderConversion.Name = "tabSnippetAndFolderConversion";
		this.tabSnippetAndFolderConversion.Padding = new Padding(3);
		this.tabSnippetAndFolderConversion.Size = new Size(715, 549);
		this.tabSnippetAndFolderConversion.TabIndex = 0;
		this.tabSnippetAndFolderConversion.Text = "Snippet && Folder Conversion";
		//
		// cmdSnippetAndFolderGACAssembliesSelectNone
		//
		this.cmdSnippetAndFolderGACAssembliesSelectNone.Location = new Point(137, 261);
		this.cmdSnippetAndFolderGACAssembliesSelectNone.Name = "cmdSnippetAndFolderGACAssembliesSelectNone";
		this.cmdSnippetAndFolderGACAssembliesSelectNone.Size = new Size(120, 32);
		this.cmdSnippetAndFolderGACAssembliesSelectNone.TabIndex = 5;
		this.cmdSnippetAndFolderGACAssembliesSelectNone.Text = "Select &None";
		this.cmdSnippetAndFolderGACAssembliesSelectNone.UseVisualStyleBackColor = true;
		this.cmdSnippetAndFolderGACAssembliesSelectNone.Click += new EventHandler(this.cmdSnippetAndFolderGACAssembliesSelectNone_Click);
		//
		// cmdSnippetAndFolderGACAssembliesSelectAll
		//
		this.cmdSnippetAndFolderGACAssembliesSelectAll.Location = new Point(12, 261);
		this.cmdSnippetAndFolderGACAssembliesSelectAll.Name = "cmdSnippetAndFolderGACAssembliesSelectAll";
		this.cmdSnippetAndFolderGACAssembliesSelectAll.Size = new Size(120, 32);
		this.cmdSnippetAndFolderGACAssembliesSelectAll.TabIndex = 4;
		this.cmdSnippetAndFolderGACAssembliesSelectAll.Text = "Select &All";
		this.cmdSnippetAndFolderGACAssembliesSelectAll.UseVisualStyleBackColor = true;
		this.cmdSnippetAndFolderGACAssembliesSelectAll.Click += new EventHandler(this.cmdSnippetAndFolderGACAssembliesSelectAll_Click);
		//
		// clbSnippetAndFolderAssembliesDotNetFramework
		//
		this.clbSnippetAndFolderAssembliesDotNetFramework.CheckOnClick = true;
		this.clbSnippetAndFolderAssembliesDotNetFramework.FormattingEnabled = true;
		this.clbSnippetAndFolderAssembliesDotNetFramework.Location = new Point(12, 97);
		this.clbSnippetAndFolderAssembliesDotNetFramework.Name = "clbSnippetAndFolderAssembliesDotNetFramework";
		this.clbSnippetAndFolderAssembliesDotNetFramework.Size = new Size(688, 158);
		this.clbSnippetAndFolderAssembliesDotNetFramework.TabIndex = 3;
		//
		// lsvSnippetAndFolderNetCoreSDK
		//
		this.lsvSnippetAndFolderNetCoreSDK.Activation = ItemActivation.OneClick;
		this.lsvSnippetAndFolderNetCoreSDK.Columns.AddRange(new ColumnHeader[] { this.colSnippetSDKName, this.colSnippetSDKFolder });
		this.lsvSnippetAndFolderNetCoreSDK.FullRowSelect = true;
		this.lsvSnippetAndFolderNetCoreSDK.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.lsvSnippetAndFolderNetCoreSDK.Location = new Point(12, 371);
		this.lsvSnippetAndFolderNetCoreSDK.MultiSelect = false;
		this.lsvSnippetAndFolderNetCoreSDK.Name = "lsvSnippetAndFolderNetCoreSDK";
		this.lsvSnippetAndFolderNetCoreSDK.ShowItemToolTips = true;
		this.lsvSnippetAndFolderNetCoreSDK.Size = new Size(688, 160);
		this.lsvSnippetAndFolderNetCoreSDK.Sorting = SortOrder.Ascending;
		this.lsvSnippetAndFolderNetCoreSDK.TabIndex = 9;
		this.lsvSnippetAndFolderNetCoreSDK.UseCompatibleStateImageBehavior = false;
		this.lsvSnippetAndFolderNetCoreSDK.View = View.Details;
		//
		// colSnippetSDKName
		//
		this.colSnippetSDKName.Text = "SDK Name";
		this.colSnippetSDKName.Width = 340;
		//
		// colSnippetSDKFolder
		//
		this.colSnippetSDKFolder.Text = "SDK Folder";
		this.colSnippetSDKFolder.Width = 340;
		//
		// lblSnippetAndFolderAssembliesDotNetCore
		//
		this.lblSnippetAndFolderAssembliesDotNetCore.Location = new Point(12, 345);
		this.lblSnippetAndFolderAssembliesDotNetCore.Name = "lblSnippetAndFolderAssembliesDotNetCore";
		this.lblSnippetAndFolderAssembliesDotNetCore.Size = new Size(687, 20);
		this.lblSnippetAndFolderAssembliesDotNetCore.TabIndex = 8;
		this.lblSnippetAndFolderAssembliesDotNetCore.Text = "Assumed .NET Core SDK (from \".NET Core SDK Projects\" tab)";
		//
		// lblAlwaysIncludedForSnippetAndFolderDotNetFramework
		//
		this.lblAlwaysIncludedForSnippetAndFolderDotNetFramework.Location = new Point(12, 41);
		this.lblAlwaysIncludedForSnippetAndFolderDotNetFramework.Name = "lblAlwaysIncludedForSnippetAndFolderDotNetFramework";
		this.lblAlwaysIncludedForSnippetAndFolderDotNetFramework.Size = new Size(687, 20);
		this.lblAlwaysIncludedForSnippetAndFolderDotNetFramework.TabIndex = 1;
		this.lblAlwaysIncludedForSnippetAndFolderDotNetFramework.Text = "Note: The mscorlib and System assemblies are always resolved";
		//
		// optDotNetFrameworkAssemblies
		//
		this.optDotNetFrameworkAssemblies.Location = new Point(12, 12);
		this.optDotNetFrameworkAssemblies.Name = "optDotNetFrameworkAssemblies";
		this.optDotNetFrameworkAssemblies.Size = new Size(378, 24);
		this.optDotNetFrameworkAssemblies.TabIndex = 0;
		this.optDotNetFrameworkAssemblies.Text = "Use .NET Framework assemblies";
		this.optDotNetFrameworkAssemblies.UseVisualStyleBackColor = true;
		this.optDotNetFrameworkAssemblies.CheckedChanged += new EventHandler(this.optDotNetFrameworkAssemblies_CheckedChanged);
		//
		// optDotNetCoreAssemblies
		//
		this.optDotNetCoreAssemblies.Location = new Point(12, 313);
		this.optDotNetCoreAssemblies.Name = "optDotNetCoreAssemblies";
		this.optDotNetCoreAssemblies.Size = new Size(607, 24);
		this.optDotNetCoreAssemblies.TabIndex = 6;
		this.optDotNetCoreAssemblies.Text = "Use .NET Core assemblies";
		this.optDotNetCoreAssemblies.UseVisualStyleBackColor = true;
		this.optDotNetCoreAssemblies.CheckedChanged += new EventHandler(this.optDotNetCoreAssemblies_CheckedChanged);
		//
		// lblSnippetAndFolderAssembliesDotNetFramework
		//
		this.lblSnippetAndFolderAssembliesDotNetFramework.Location = new Point(12, 70);
		this.lblSnippetAndFolderAssembliesDotNetFramework.Name = "lblSnippetAndFolderAssembliesDotNetFramework";
		this.lblSnippetAndFolderAssembliesDotNetFramework.Size = new Size(687, 20);
		this.lblSnippetAndFolderAssembliesDotNetFramework.TabIndex = 2;
		this.lblSnippetAndFolderAssembliesDotNetFramework.Text = "Assumed GAC assemblies";
		//
		// tabNETCoreSDKProjects
		//
		this.tabNETCoreSDKProjects.BackColor = SystemColors.Window;
		this.tabNETCoreSDKProjects.BorderStyle = BorderStyle.FixedSingle;
		this.tabNETCoreSDKProjects.Controls.Add(this.lblSystemPrivateCoreLibAlwaysResolved);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdCoreSDKAssembliesSelectNone);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdCoreSDKAssembliesSelectAll);
		this.tabNETCoreSDKProjects.Controls.Add(this.clbDotNetCoreAssembliesForSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.lblDotNetCoreSDKProjects);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdDeleteDotNetCoreProjectSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdAddDotNetCoreProjectSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.lsvDotNetCoreProjectSDKs);
		this.tabNETCoreSDKProjects.Controls.Add(this.lblResolveCoreAssembliesForSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.lblAlwaysResolvedForCoreProjectConversions);
		this.tabNETCoreSDKProjects.Location = new Point(4, 32);
		this.tabNETCoreSDKProjects.Name = "tabNETCoreSDKProjects";
		this.tabNETCoreSDKProjects.Padding = new Padding(3);
		this.tabNETCoreSDKProjects.Size = new Size(715, 549);
		this.tabNETCoreSDKProjects.TabIndex = 1;
		this.tabNETCoreSDKProjects.Text = ".NET Core SDK Projects";
		//
		// cmdCoreSDKAssembliesSelectNone
		//
		this.cmdCoreSDKAssembliesSelectNone.Location = new Point(137, 498);
		this.cmdCoreSDKAssembliesSelectNone.Name = "cmdCoreSDKAssembliesSelectNone";
		this.cmdCoreSDKAssembliesSelectNone.Size = new Size(120, 32);
		this.cmdCoreSDKAssembliesSelectNone.TabIndex = 9;
		this.cmdCoreSDKAssembliesSelectNone.Text = "Select &None";
		this.cmdCoreSDKAssembliesSelectNone.UseVisualStyleBackColor = true;
		this.cmdCoreSDKAssembliesSelectNone.Click += new EventHandler(this.cmdCoreSDKAssembliesSelectNone_Click);
		//
		// cmdCoreSDKAssembliesSelectAll
		//
		this.cmdCoreSDKAssembliesSelectAll.Location = new Point(12, 498);
		this.cmdCoreSDKAssembliesSelectAll.Name = "cmdCoreSDKAssembliesSelectAll";
		this.cmdCoreSDKAssembliesSelectAll.Size = new Size(120, 32);
		this.cmdCoreSDKAssembliesSelectAll.TabIndex = 8;
		this.cmdCoreSDKAssembliesSelectAll.Text = "Select &All";
		this.cmdCoreSDKAssembliesSelectAll.UseVisualStyleBackColor = true;
		this.cmdCoreSDKAssembliesSelectAll.Click += new EventHandler(this.cmdCoreSDKAssembliesSelectAll_Click);
		//
		// clbDotNetCoreAssembliesForSDK
		//
		this.clbDotNetCoreAssembliesForSDK.CheckOnClick = true;
		this.clbDotNetCoreAssembliesForSDK.FormattingEnabled = true;
		this.clbDotNetCoreAssembliesForSDK.Location = new Point(12, 330);
		this.clbDotNetCoreAssembliesForSDK.Name = "clbDotNetCoreAssembliesForSDK";
		this.clbDotNetCoreAssembliesForSDK.Size = new Size(688, 158);
		this.clbDotNetCoreAssembliesForSDK.TabIndex = 7;
		this.clbDotNetCoreAssembliesForSDK.SelectedValueChanged += new EventHandler(this.clbDotNetCoreAssembliesForSDK_SelectedValueChanged);
		//
		// lblDotNetCoreSDKProjects
		//
		this.lblDotNetCoreSDKProjects.Location = new Point(12, 12);
		this.lblDotNetCoreSDKProjects.Name = "lblDotNetCoreSDKProjects";
		this.lblDotNetCoreSDKProjects.Size = new Size(688, 20);
		this.lblDotNetCoreSDKProjects.TabIndex = 0;
		this.lblDotNetCoreSDKProjects.Text = ".NET Core project SDKs";
		//
		// cmdDeleteDotNetCoreProjectSDK
		//
		this.cmdDeleteDotNetCoreProjectSDK.Location = new Point(116, 201);
		this.cmdDeleteDotNetCoreProjectSDK.Name = "cmdDeleteDotNetCoreProjectSDK";
		this.cmdDeleteDotNetCoreProjectSDK.Size = new Size(100, 32);
		this.cmdDeleteDotNetCoreProjectSDK.TabIndex = 3;
		this.cmdDeleteDotNetCoreProjectSDK.Text = "Delete";
		this.cmdDeleteDotNetCoreProjectSDK.UseVisualStyleBackColor = true;
		this.cmdDeleteDotNetCoreProjectSDK.Click += new EventHandler(this.cmdDeleteDotNetCoreProjectSDK_Click);
		//
		// cmdAddDotNetCoreProjectSDK
		//
		this.cmdAddDotNetCoreProjectSDK.Location = new Point(12, 201);
		this.cmdAddDotNetCoreProjectSDK.Name = "cmdAddDotNetCoreProjectSDK";
		this.cmdAddDotNetCoreProjectSDK.Size = new Size(100, 32);
		this.cmdAddDotNetCoreProjectSDK.TabIndex = 2;
		this.cmdAddDotNetCoreProjectSDK.Text = "Add...";
		this.cmdAddDotNetCoreProjectSDK.UseVisualStyleBackColor = true;
		this.cmdAddDotNetCoreProjectSDK.Click += new EventHandler(this.cmdAddDotNetCoreProjectSDK_Click);
		//
		// lsvDotNetCoreProjectSDKs
		//
		this.lsvDotNetCoreProjectSDKs.Activation = ItemActivation.OneClick;
		this.lsvDotNetCoreProjectSDKs.Columns.AddRange(new ColumnHeader[] { this.colCoreSDKName, this.colCoreSDKFolder });
		this.lsvDotNetCoreProjectSDKs.FullRowSelect = true;
		this.lsvDotNetCoreProjectSDKs.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.lsvDotNetCoreProjectSDKs.Location = new Point(12, 37);
		this.lsvDotNetCoreProjectSDKs.MultiSelect = false;
		this.lsvDotNetCoreProjectSDKs.Name = "lsvDotNetCoreProjectSDKs";
		this.lsvDotNetCoreProjectSDKs.ShowItemToolTips = true;
		this.lsvDotNetCoreProjectSDKs.Size = new Size(688, 154);
		this.lsvDotNetCoreProjectSDKs.Sorting = SortOrder.Ascending;
		this.lsvDotNetCoreProjectSDKs.TabIndex = 1;
		this.lsvDotNetCoreProjectSDKs.UseCompatibleStateImageBehavior = false;
		this.lsvDotNetCoreProjectSDKs.View = View.Details;
		this.lsvDotNetCoreProjectSDKs.SelectedIndexChanged += new EventHandler(this.lsvDotNetCoreProjectSDKs_SelectedIndexChanged);
		//
		// colCoreSDKName
		//
		this.colCoreSDKName.Text = "SDK Name";
		this.colCoreSDKName.Width = 340;
		//
		// colCoreSDKFolder
		//
		this.colCoreSDKFolder.Text = "SDK Folder";
		this.colCoreSDKFolder.Width = 340;
		//
		// lblResolveCoreAssembliesForSDK
		//
		this.lblResolveCoreAssembliesForSDK.Location = new Point(12, 305);
		this.lblResolveCoreAssembliesForSDK.Name = "lblResolveCoreAssembliesForSDK";
		this.lblResolveCoreAssembliesForSDK.Size = new Size(688, 20);
		this.lblResolveCoreAssembliesForSDK.TabIndex = 6;
		this.lblResolveCoreAssembliesForSDK.Text = "Resolve these shared .NET Core assemblies for this SDK";
		//
		// lblAlwaysResolvedForCoreProjectConversions
		//
		this.lblAlwaysResolvedForCoreProjectConversions.Location = new Point(12, 249);
		this.lblAlwaysResolvedForCoreProjectConversions.Name = "lblAlwaysResolvedForCoreProjectConversions";
		this.lblAlwaysResolvedForCoreProjectConversions.Size = new Size(688, 20);
		this.lblAlwaysResolvedForCoreProjectConversions.TabIndex = 4;
		this.lblAlwaysResolvedForCoreProjectConversions.Text = "Note: Selected Microsoft.NETCore.App assemblies are always resolved for all SDKs";
		//
		// tabNETFrameworkSDKProjects
		//
		this.tabNETFrameworkSDKProjects.BackColor = SystemColors.Window;
		this.tabNETFrameworkSDKProjects.BorderStyle = BorderStyle.FixedSingle;
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdFrameworkSDKAssembliesSelectNone);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdFrameworkSDKAssembliesSelectAll);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.clbDotNetFrameworkAssembliesForSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.lblDotNetFrameworkProjectSDKs);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdDeleteDotNetFrameworkProjectSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdAddDotNetFrameworkProjectSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.lsvDotNetFrameworkProjectSDKs);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.lblResolveFrameworkAssembliesForSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.lblAlwaysResolvedForFrameworkProjectConversions);
		this.tabNETFrameworkSDKProjects.Location = new Point(4, 32);
		this.tabNETFrameworkSDKProjects.Name = "tabNETFrameworkSDKProjects";
		this.tabNETFrameworkSDKProjects.Size = new Size(715, 549);
		this.tabNETFrameworkSDKProjects.TabIndex = 2;
		this.tabNETFrameworkSDKProjects.Text = ".NET Framework SDK Projects";
		//
		// cmdFrameworkSDKAssembliesSelectNone
		//
		this.cmdFrameworkSDKAssembliesSelectNone.Location = new Point(137, 498);
		this.cmdFrameworkSDKAssembliesSelectNone.Name = "cmdFrameworkSDKAssembliesSelectNone";
		this.cmdFrameworkSDKAssembliesSelectNone.Size = new Size(120, 32);
		this.cmdFrameworkSDKAssembliesSelectNone.TabIndex = 10;
		this.cmdFrameworkSDKAssembliesSelectNone.Text = "Select &None";
		this.cmdFrameworkSDKAssembliesSelectNone.UseVisualStyleBackColor = true;
		this.cmdFrameworkSDKAssembliesSelectNone.Click += new EventHandler(this.cmdFrameworkSDKAssembliesSelectNone_Click);
		//
		// cmdFrameworkSDKAssembliesSelectAll
		//
		this.cmdFrameworkSDKAssembliesSelectAll.Location = new Point(12, 498);
		this.cmdFrameworkSDKAssembliesSelectAll.Name = "cmdFrameworkSDKAssembliesSelectAll";
		this.cmdFrameworkSDKAssembliesSelectAll.Size = new Size(120, 32);
		this.cmdFrameworkSDKAssembliesSelectAll.TabIndex = 9;
		this.cmdFrameworkSDKAssembliesSelectAll.Text = "Select &All";
		this.cmdFrameworkSDKAssembliesSelectAll.UseVisualStyleBackColor = true;
		this.cmdFrameworkSDKAssembliesSelectAll.Click += new EventHandler(this.cmdFrameworkSDKAssembliesSelectAll_Click);
		//
		// clbDotNetFrameworkAssembliesForSDK
		//
		this.clbDotNetFrameworkAssembliesForSDK.CheckOnClick = true;
		this.clbDotNetFrameworkAssembliesForSDK.FormattingEnabled = true;
		this.clbDotNetFrameworkAssembliesForSDK.Location = new Point(12, 330);
		this.clbDotNetFrameworkAssembliesForSDK.Name = "clbDotNetFrameworkAssembliesForSDK";
		this.clbDotNetFrameworkAssembliesForSDK.Size = new Size(688, 158);
		this.clbDotNetFrameworkAssembliesForSDK.TabIndex = 6;
		this.clbDotNetFrameworkAssembliesForSDK.SelectedValueChanged += new EventHandler(this.clbDotNetFrameworkAssembliesForSDK_SelectedValueChanged);
		//
		// lblDotNetFrameworkProjectSDKs
		//
		this.lblDotNetFrameworkProjectSDKs.Location = new Point(12, 12);
		this.lblDotNetFrameworkProjectSDKs.Name = "lblDotNetFrameworkProjectSDKs";
		this.lblDotNetFrameworkProjectSDKs.Size = new Size(688, 20);
		this.lblDotNetFrameworkProjectSDKs.TabIndex = 0;
		this.lblDotNetFrameworkProjectSDKs.Text = ".NET Framework project SDKs";
		//
		// cmdDeleteDotNetFrameworkProjectSDK
		//
		this.cmdDeleteDotNetFrameworkProjectSDK.Location = new Point(116, 218);
		this.cmdDeleteDotNetFrameworkProjectSDK.Name = "cmdDeleteDotNetFrameworkProjectSDK";
		this.cmdDeleteDotNetFrameworkProjectSDK.Size = new Size(100, 32);
		this.cmdDeleteDotNetFrameworkProjectSDK.TabIndex = 3;
		this.cmdDeleteDotNetFrameworkProjectSDK.Text = "Delete";
		this.cmdDeleteDotNetFrameworkProjectSDK.UseVisualStyleBackColor = true;
		this.cmdDeleteDotNetFrameworkProjectSDK.Click += new EventHandler(this.cmdDeleteDotNetFrameworkProjectSDK_Click);
		//
		// cmdAddDotNetFrameworkProjectSDK
		//
		this.cmdAddDotNetFrameworkProjectSDK.Location = new Point(12, 218);
		this.cmdAddDotNetFrameworkProjectSDK.Name = "cmdAddDotNetFrameworkProjectSDK";
		this.cmdAddDotNetFrameworkProjectSDK.Size = new Size(100, 32);
		this.cmdAddDotNetFrameworkProjectSDK.TabIndex = 2;
		this.cmdAddDotNetFrameworkProjectSDK.Text = "Add...";
		this.cmdAddDotNetFrameworkProjectSDK.UseVisualStyleBackColor = true;
		this.cmdAddDotNetFrameworkProjectSDK.Click += new EventHandler(this.cmdAddDotNetFrameworkProjectSDK_Click);
		//
		// lsvDotNetFrameworkProjectSDKs
		//
		this.lsvDotNetFrameworkProjectSDKs.Activation = ItemActivation.OneClick;
		this.lsvDotNetFrameworkProjectSDKs.Columns.AddRange(new ColumnHeader[] { this.colFrameworkSDKName });
		this.lsvDotNetFrameworkProjectSDKs.FullRowSelect = true;
		this.lsvDotNetFrameworkProjectSDKs.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvDotNetFrameworkProjectSDKs.Location = new Point(12, 37);
		this.lsvDotNetFrameworkProjectSDKs.MultiSelect = false;
		this.lsvDotNetFrameworkProjectSDKs.Name = "lsvDotNetFrameworkProjectSDKs";
		this.lsvDotNetFrameworkProjectSDKs.ShowItemToolTips = true;
		this.lsvDotNetFrameworkProjectSDKs.Size = new Size(688, 172);
		this.lsvDotNetFrameworkProjectSDKs.Sorting = SortOrder.Ascending;
		this.lsvDotNetFrameworkProjectSDKs.TabIndex = 1;
		this.lsvDotNetFrameworkProjectSDKs.UseCompatibleStateImageBehavior = false;
		this.lsvDotNetFrameworkProjectSDKs.View = View.Details;
		this.lsvDotNetFrameworkProjectSDKs.SelectedIndexChanged += new EventHandler(this.lsvDotNetFrameworkProjectSDKs_SelectedIndexChanged);
		//
		// colFrameworkSDKName
		//
		this.colFrameworkSDKName.Text = "";
		this.colFrameworkSDKName.Width = 160;
		//
		// lblResolveFrameworkAssembliesForSDK
		//
		this.lblResolveFrameworkAssembliesForSDK.Location = new Point(12, 305);
		this.lblResolveFrameworkAssembliesForSDK.Name = "lblResolveFrameworkAssembliesForSDK";
		this.lblResolveFrameworkAssembliesForSDK.Size = new Size(688, 20);
		this.lblResolveFrameworkAssembliesForSDK.TabIndex = 5;
		this.lblResolveFrameworkAssembliesForSDK.Text = "Resolve these .NET Framework GAC assemblies for this SDK";
		//
		// lblAlwaysResolvedForFrameworkProjectConversions
		//
		this.lblAlwaysResolvedForFrameworkProjectConversions.Location = new Point(12, 276);
		this.lblAlwaysResolvedForFrameworkProjectConversions.Name = "lblAlwaysResolvedForFrameworkProjectConversions";
		this.lblAlwaysResolvedForFrameworkProjectConversions.Size = new Size(688, 20);
		this.lblAlwaysResolvedForFrameworkProjectConversions.TabIndex = 4;
		this.lblAlwaysResolvedForFrameworkProjectConversions.Text = "Note: mscorlib and System are always resolved for project conversions";
		//
		// lblSystemPrivateCoreLibAlwaysResolved
		//
		this.lblSystemPrivateCoreLibAlwaysResolved.Location = new Point(12, 277);
		this.lblSystemPrivateCoreLibAlwaysResolved.Name = "lblSystemPrivateCoreLibAlwaysResolved";
		this.lblSystemPrivateCoreLibAlwaysResolved.Size = new Size(687, 20);
		this.lblSystemPrivateCoreLibAlwaysResolved.TabIndex = 5;
		this.lblSystemPrivateCoreLibAlwaysResolved.Text = "Note: The System.Private.CoreLib assembly is always resolved";
		//
		// frmAssumedAssemblies
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(746, 650);
		this.Controls.Add(this.tabControl1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new Size(650, 650);
		this.Name = "frmAssumedAssemblies";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.tabControl1.ResumeLayout(false);
		this.tabSnippetAndFolderConversion.ResumeLayout(false);
		this.tabNETCoreSDKProjects.ResumeLayout(false);
		this.tabNETFrameworkSDKProjects.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
