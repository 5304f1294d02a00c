/*
 * Modal dialog that edits the assemblies the converter assumes, on three tabs. The first tab holds
 * one list for snippet and folder conversion, filled from either the .NET Framework or the .NET
 * Core list depending on the chosen radio button. The other two tabs hold per-project-SDK assembly
 * lists for Core and for Framework. The constructor fills the list views from Options.Current and
 * TorbeLio, and `along` stops the radio events from reloading while it sets the first check. The
 * SDK tabs edit local dictionary copies kept in step with their list views; cmdOK_Click writes
 * everything back, and Cancel only closes, so nothing is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmAssumedAssemblies : Form {
	/// <summary>
	/// True only while the constructor runs. Setting Checked there raises CheckedChanged, and
	/// without this guard the handler would fill the snippet list and the constructor would then
	/// fill it a second time with the same names.
	/// </summary>
	private bool along = false;
	/// <summary>
	/// Disposed in Dispose when not null; InitializeComponent never assigns it.
	/// </summary>
	private IContainer components = null;
	private Button cmdCancel;
	private Button cmdOK;
	private TabControl tabControl1;
	private TabPage tabSnippetAndFolderConversion;
	private RadioButton rdoDotNetFrameworkAssemblies;
	private RadioButton rdoDotNetCoreAssemblies;
	private Button cmdDeleteSnippetAndFolderAssembly;
	private Button cmdAddSnippetAndFolderAssembly;
	private ListView lsvSnippetAndFolderAssemblies;
	private ColumnHeader colSnippetAndFolderAssembly;
	private Label lblSnippetAndFolderAssemblies;
	private TabPage tabNETCoreSDKProjects;
	private Button cmdDeleteDotNetCoreAssemblyFromSDK;
	private Button cmdAddDotNetCoreAssemblyToSDK;
	private ListView lsvDotNetCoreAssembliesForSDK;
	private ColumnHeader colDotNetCoreAssemblyForSDK;
	private Label lblSystemPrivateCoreLib;
	private Button cmdDeleteDotNetCoreProjectSDK;
	private Button cmdAddDotNetCoreProjectSDK;
	private ListView lsvDotNetCoreProjectSDKs;
	private ColumnHeader colDotNetCoreProjectSDK;
	private Label label1;
	private Label label2;
	private TabPage tabNETFrameworkSDKProjects;
	private Label label3;
	private Button cmdDeleteDotNetFrameworkProjectSDK;
	private Button cmdAddDotNetFrameworkProjectSDK;
	private ListView lsvDotNetFrameworkProjectSDKs;
	private ColumnHeader colDotNetFrameworkProjectSDK;
	private Label label4;
	private Button cmdDeleteDotNetFrameworkAssemblyFromSDK;
	private Button cmdAddDotNetFrameworkAssemblyToSDK;
	private ListView lsvDotNetFrameworkAssembliesForSDK;
	private ColumnHeader colDotNetFrameworkAssemblyForSDK;
	private Label label5;
	private Label lblAlwaysIncludedForSnippetAndFolder;
	/// <summary>
	/// Both maps are replaced in the constructor by copies of the TorbeLio maps, so the initializers here are
	/// never what the dialog edits.
	/// </summary>
	private readonly Dictionary<string, List<string>> projectSDKToAssemblyMap = new Dictionary<string, List<string>>();
	/// <summary>
	/// Keys are kept in step with the items of lsvDotNetFrameworkProjectSDKs, and each value holds
	/// the GAC assembly names shown when that SDK is selected.
	/// </summary>
	private readonly Dictionary<string, List<string>> projectSDKToAssemblyMapFW = new Dictionary<string, List<string>>();

	public frmAssumedAssemblies() {
		InitializeComponent();
		Text = "Default Shared Assemblies";

		along = true;

		// An empty shared-folder path disables the Core choice and appends the reason to the
		// radio's caption.
		if (DotNetReflection.NETCORE_SHARED_ASSEMBLY_FOLDER.Length == 0) {
			rdoDotNetCoreAssemblies.Text += " - the .NET Core shared assembly folder is not found";
			rdoDotNetCoreAssemblies.Enabled = false;
		}

		// If the option matches neither value, no radio is checked, SetAlwaysIncluded leaves both
		// labels at their designer text, and the snippet list stays empty.
		if (Options.Current.AssumedAssemblyType == AssumedAssemblyType.DotNetFramework) {
			rdoDotNetFrameworkAssemblies.Checked = true;
		} else if (Options.Current.AssumedAssemblyType == AssumedAssemblyType.DotNetCore) {
			rdoDotNetCoreAssemblies.Checked = true;
		}

		SetAlwaysIncluded();

		// The single column fills 95 percent of the list width, with the cast truncating; for
		// example a 608-pixel list gives 577.6, so the column becomes 577 pixels.
		lsvSnippetAndFolderAssemblies.Columns[0].Width = (int) (lsvSnippetAndFolderAssemblies.Width * 0.95);

		if (Options.Current.AssumedAssemblyType == AssumedAssemblyType.DotNetFramework) {
			PopulateAssumedAssembliesList(TorbeLio.FrameworkSnippetAndFolderAssemblies);
		} else if (Options.Current.AssumedAssemblyType == AssumedAssemblyType.DotNetCore) {
			PopulateAssumedAssembliesList(TorbeLio.CoreSnippetAndFolderAssemblies);
		}

		// Nothing is selected yet, so there is nothing to delete.
		cmdDeleteSnippetAndFolderAssembly.Enabled = false;

		lsvDotNetCoreAssembliesForSDK.Columns[0].Width = (int) (lsvDotNetCoreAssembliesForSDK.Width * 0.95);
		lsvDotNetCoreProjectSDKs.Columns[0].Width = (int) (lsvDotNetCoreProjectSDKs.Width * 0.95);

		// This takes a copy of the map held by TorbeLio, so SDK and assembly edits stay local
		// until OK is pressed, and Cancel discards them.
		projectSDKToAssemblyMap = CopyMap(TorbeLio.ProjectSDKToAssemblyMap);
		// Dictionary order does not matter here because the list views sort ascending.
		foreach (string projSDK in projectSDKToAssemblyMap.Keys) {
			lsvDotNetCoreProjectSDKs.Items.Add(new ListViewItem(projSDK));
		}

		// These buttons stay disabled until an SDK is selected; the selection handlers turn them
		// on.
		cmdAddDotNetCoreAssemblyToSDK.Enabled = false;
		cmdDeleteDotNetCoreAssemblyFromSDK.Enabled = false;
		cmdDeleteDotNetCoreProjectSDK.Enabled = false;

		lsvDotNetFrameworkAssembliesForSDK.Columns[0].Width = (int) (lsvDotNetFrameworkAssembliesForSDK.Width * 0.95);
		lsvDotNetFrameworkProjectSDKs.Columns[0].Width = (int) (lsvDotNetFrameworkProjectSDKs.Width * 0.95);

		projectSDKToAssemblyMapFW = CopyMap(TorbeLio.ProjectSDKToAssemblyMapFW);
		foreach (string projSDK in projectSDKToAssemblyMapFW.Keys) {
			lsvDotNetFrameworkProjectSDKs.Items.Add(new ListViewItem(projSDK));
		}

		cmdAddDotNetFrameworkAssemblyToSDK.Enabled = false;
		cmdDeleteDotNetFrameworkAssemblyFromSDK.Enabled = false;
		cmdDeleteDotNetFrameworkProjectSDK.Enabled = false;

		along = false;
	}

	/// <summary>
	/// The copy uses the source's comparer, so key lookups match the source's rules. Each list is
	/// copied as well, so Add and Remove on the dialog's lists leave TorbeLio's lists untouched
	/// until OK.
	/// </summary>
	private static Dictionary<string, List<string>> CopyMap(Dictionary<string, List<string>> source) {
		Dictionary<string, List<string>> copy = new Dictionary<string, List<string>>(source.Comparer);
		foreach (KeyValuePair<string, List<string>> entry in source) {
			copy.Add(entry.Key, new List<string>(entry.Value));
		}
		return copy;
	}

	/// <summary>
	/// Appends without clearing, so callers clear the list first when it may already hold items.
	/// Trailing whitespace is trimmed from each stored name.
	/// </summary>
	private void PopulateAssumedAssembliesList(List<string> assemblies) {
		foreach (string assembly in assemblies) {
			lsvSnippetAndFolderAssemblies.Items.Add(new ListViewItem(assembly.TrimEnd()));
		}
	}

	/// <summary>
	/// When neither radio is checked, both labels keep their current text.
	/// </summary>
	private void SetAlwaysIncluded() {
		if (rdoDotNetFrameworkAssemblies.Checked) {
			lblAlwaysIncludedForSnippetAndFolder.Text = "Note: The mscorlib and System assemblies are always resolved";
			lblSnippetAndFolderAssemblies.Text = "Assumed GAC assemblies:";
			return;
		}

		if (rdoDotNetCoreAssemblies.Checked) {
			lblAlwaysIncludedForSnippetAndFolder.Text = "Note: The System.Private.CoreLib assembly is always resolved";
			lblSnippetAndFolderAssemblies.Text = "Assumed .NET Core shared assemblies:";
		}
	}

	/// <summary>
	/// Collects the names already listed and hands them to DialogGetNames. The entered name then
	/// passes a chain of checks; the first failing check shows a message and returns without adding
	/// anything.
	/// </summary>
	private void cmdAddSnippetAndFolderAssembly_Click(object sender, EventArgs e) {
		List<string> currentAssemblies = new List<string>();

		foreach (ListViewItem item in lsvSnippetAndFolderAssemblies.Items) {
			currentAssemblies.Add(item.Text);
		}

		using (DialogGetNames dialog = new DialogGetNames("Add Assumed Assembly", "Assembly name", currentAssemblies, true)) {
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				string assembly = dialog.NameText;

				// The check is case-sensitive. For example "System.Xml.dll" (14 characters)
				// becomes "System.Xml" (the first 10); a name ending in ".DLL" keeps its suffix
				// and goes into the checks as typed.
				if (assembly.EndsWith(".dll")) {
					assembly = assembly.Substring(0, (assembly.Length) - (".dll".Length));
				}

				if (!NameValidator.IsDottedName(assembly)) {
					MessageUtility.ShowMessage(this, "The item '" + assembly + "' does not look like an assembly name.");
					return;
				}

				if (rdoDotNetCoreAssemblies.Checked && DotNetReflection.IsNativeSharedAssembly(assembly)) {
					MessageUtility.ShowMessage(this, "The file " + assembly + ".dll is a native dll.");
					return;
				}

				// The name is passed by ref, so the GAC lookup may rewrite it, and the later
				// checks and the added item use the rewritten value.
				if (rdoDotNetFrameworkAssemblies.Checked && !DotNetReflection.AssemblyIsInGAC(ref assembly)) {
					MessageUtility.ShowMessage(this, "The converter cannot find the item '" + assembly + "' in the GAC (global assembly cache).");
					return;
				}

				// Names that are always resolved are refused with an ordinal, case-sensitive
				// comparison.
				if (rdoDotNetCoreAssemblies.Checked && assembly.Equals(DotNetReflection.SYSTEM_PRIVATE_CORELIB)) {
					MessageUtility.ShowMessage(this, "The '" + assembly + "' assembly is always resolved for .NET Core.");
					return;
				}

				if (rdoDotNetFrameworkAssemblies.Checked && assembly.Equals(DotNetReflection.MSCORLIB)) {
					MessageUtility.ShowMessage(this, "The '" + assembly + "' assembly is always resolved for .NET Framework.");
					return;
				}

				if (rdoDotNetFrameworkAssemblies.Checked && assembly.Equals("System")) {
					MessageUtility.ShowMessage(this, "The '" + assembly + "' assembly is always resolved for .NET Framework.");
					return;
				}

				// Ascending sorting on the list view decides where the new item appears.
				lsvSnippetAndFolderAssemblies.Items.Add(new ListViewItem(assembly));
			}
		}
	}

	/// <summary>
	/// Acts only with exactly one selection. The names that are always resolved for the checked
	/// runtime are refused.
	/// </summary>
	private void cmdDelete_Click(object sender, EventArgs e) {
		if (lsvSnippetAndFolderAssemblies.SelectedItems.Count == 1) {
			string assemblyName = lsvSnippetAndFolderAssemblies.SelectedItems[0].Text;

			if (rdoDotNetCoreAssemblies.Checked) {
				if (assemblyName.Equals(DotNetReflection.SYSTEM_PRIVATE_CORELIB)) {
					MessageUtility.ShowMessage(this, "The assembly '" + assemblyName + "' is always resolved and must remain in the list.");
					return;
				}
			} else if (rdoDotNetFrameworkAssemblies.Checked) {
				if (assemblyName.Equals(DotNetReflection.MSCORLIB) || assemblyName.Equals("System")) {
					MessageUtility.ShowMessage(this, "The assembly '" + assemblyName + "' is always resolved and must remain in the list.");
					return;
				}
			}

			lsvSnippetAndFolderAssemblies.Items.RemoveAt(lsvSnippetAndFolderAssemblies.SelectedIndices[0]);
			// After the removal nothing is selected, so Delete is disabled until the next
			// selection.
			cmdDeleteSnippetAndFolderAssembly.Enabled = false;
		}
	}

	private void lsvSnippetAndFolderAssemblies_SelectedIndexChanged(object sender, EventArgs e) {
		cmdDeleteSnippetAndFolderAssembly.Enabled = (lsvSnippetAndFolderAssemblies.SelectedItems.Count == 1);
	}

	/// <summary>
	/// Builds a new list from the list view in its displayed, sorted order and stores it only for
	/// the checked runtime; the other runtime's list is left as it was. If neither radio is
	/// checked, only the status bar and the two maps are updated.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e) {
		List<string> assemblies = new List<string>();

		for (int idx = 0; idx < lsvSnippetAndFolderAssemblies.Items.Count; idx++) {
			assemblies.Add(lsvSnippetAndFolderAssemblies.Items[idx].Text);
		}

		if (rdoDotNetFrameworkAssemblies.Checked) {
			Options.Current.AssumedAssemblyType = AssumedAssemblyType.DotNetFramework;
			TorbeLio.FrameworkSnippetAndFolderAssemblies = assemblies;
		} else if (rdoDotNetCoreAssemblies.Checked) {
			Options.Current.AssumedAssemblyType = AssumedAssemblyType.DotNetCore;
			TorbeLio.CoreSnippetAndFolderAssemblies = assemblies;
		}

		// Uses the main form's shared static instance to clear and then refresh its status bar
		// after the option may have changed.
		MainForm.frmMainFormSharedStatic.statusBar1.ClearStatus();
		MainForm.frmMainFormSharedStatic.statusBar1.RefreshStatus();
		// These assignments pass back the edited copies made in the constructor.
		TorbeLio.ProjectSDKToAssemblyMap = projectSDKToAssemblyMap;
		TorbeLio.ProjectSDKToAssemblyMapFW = projectSDKToAssemblyMapFW;

		// Lets the caller of ShowDialog tell OK apart from Cancel, whose button sets
		// DialogResult.Cancel in the designer.
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e) {
		Close();
	}

	/// <summary>
	/// Opens the help topic, and setting Cancel stops the form from entering its default
	/// context-help mode.
	/// </summary>
	protected override void OnHelpButtonClicked(CancelEventArgs e) {
		base.OnHelpButtonClicked(e);
		Utility.Help("default-shared-assemblies");
		e.Cancel = true;
	}

	/// <summary>
	/// CheckedChanged fires for both the radio that loses the check and the one that gains it, so
	/// one switch runs this reload twice; clearing first keeps the list free of duplicates. The
	/// reload reads TorbeLio, so unsaved additions and deletions in the snippet list are dropped.
	/// </summary>
	private void rdoDotNetFrameworkAssemblies_CheckedChanged(object sender, EventArgs e) {
		if (along) {
			return;
		}

		SetAlwaysIncluded();
		lsvSnippetAndFolderAssemblies.Items.Clear();

		if (rdoDotNetFrameworkAssemblies.Checked) {
			PopulateAssumedAssembliesList(TorbeLio.FrameworkSnippetAndFolderAssemblies);
		} else if (rdoDotNetCoreAssemblies.Checked) {
			PopulateAssumedAssembliesList(TorbeLio.CoreSnippetAndFolderAssemblies);
		}

		cmdDeleteSnippetAndFolderAssembly.Enabled = false;
	}

	/// <summary>
	/// Same body as the Framework handler, so either radio's event reloads the list for whichever
	/// radio is now checked.
	/// </summary>
	private void rdoDotNetCoreAssemblies_CheckedChanged(object sender, EventArgs e) {
		if (along) {
			return;
		}

		SetAlwaysIncluded();
		lsvSnippetAndFolderAssemblies.Items.Clear();

		if (rdoDotNetFrameworkAssemblies.Checked) {
			PopulateAssumedAssembliesList(TorbeLio.FrameworkSnippetAndFolderAssemblies);
		} else if (rdoDotNetCoreAssemblies.Checked) {
			PopulateAssumedAssembliesList(TorbeLio.CoreSnippetAndFolderAssemblies);
		}

		cmdDeleteSnippetAndFolderAssembly.Enabled = false;
	}

	/// <summary>
	/// Also fires when the selection is cleared. With no SDK selected, both SDK-delete and
	/// assembly-add are disabled and the assembly pane stays empty; otherwise the pane is filled
	/// from the local map.
	/// </summary>
	private void lsvDotNetCoreProjectSDKs_SelectedIndexChanged(object sender, EventArgs e) {
		lsvDotNetCoreAssembliesForSDK.Items.Clear();
		cmdDeleteDotNetCoreAssemblyFromSDK.Enabled = false;

		if (lsvDotNetCoreProjectSDKs.SelectedItems.Count == 0) {
			cmdDeleteDotNetCoreProjectSDK.Enabled = false;
			cmdAddDotNetCoreAssemblyToSDK.Enabled = false;
			return;
		}

		cmdDeleteDotNetCoreProjectSDK.Enabled = true;
		cmdAddDotNetCoreAssemblyToSDK.Enabled = true;

		string projectSDKName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;

		List<string> assemblies;
		if (projectSDKToAssemblyMap.TryGetValue(projectSDKName, out assemblies)) {
			foreach (string assembly in assemblies) {
				lsvDotNetCoreAssembliesForSDK.Items.Add(new ListViewItem(assembly));
			}
		}
	}

	/// <summary>
	/// Text from the first '/' onward is dropped. For example "Microsoft.NET.Sdk/extra" has '/' at
	/// index 17, so the name kept is "Microsoft.NET.Sdk".
	/// </summary>
	private void cmdAddDotNetCoreProjectSDK_Click(object sender, EventArgs e) {
		List<string> currentSDKs = new List<string>();
		foreach (ListViewItem item in lsvDotNetCoreProjectSDKs.Items) {
			currentSDKs.Add(item.Text);
		}

		using (DialogGetNames dialog = new DialogGetNames("Add a .NET Core Project SDK", "SDK name", currentSDKs, false)) {
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				string sdkName = dialog.NameText;

				int slashIndex = sdkName.IndexOf('/');
				if (slashIndex > -1) {
					sdkName = sdkName.Substring(0, slashIndex);
				}

				// A name that is not dotted only triggers a question; answering yes still adds it.
				if (!NameValidator.IsDottedName(sdkName)) {
					if (!MessageUtility.Ask(this, sdkName + " does not look like a typical shared .NET Core SDK (e.g., Microsoft.NET.Sdk). Continue?", true)) {
						return;
					}
				}

				lsvDotNetCoreProjectSDKs.Items.Add(new ListViewItem(sdkName));

				// A map entry is created only when missing, so an existing SDK's assembly list is
				// never replaced.
				if (!projectSDKToAssemblyMap.ContainsKey(sdkName)) {
					projectSDKToAssemblyMap.Add(sdkName, new List<string>());
				}
			}
		}
	}

	/// <summary>
	/// "Microsoft.NET.Sdk" cannot be removed. Removing an SDK drops its assembly list from the
	/// local map, then clears the assembly pane and its buttons because the pane belonged to that
	/// SDK.
	/// </summary>
	private void cmdDeleteDotNetCoreProjectSDK_Click(object sender, EventArgs e) {
		if (lsvDotNetCoreProjectSDKs.SelectedItems.Count == 1) {
			string sdkName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;

			if (sdkName.Equals("Microsoft.NET.Sdk")) {
				MessageUtility.ShowMessage(this, "The SDK 'Microsoft.NET.Sdk' must remain in the SDK list.");
				return;
			}

			if (projectSDKToAssemblyMap.ContainsKey(sdkName)) {
				projectSDKToAssemblyMap.Remove(sdkName);
			}

			lsvDotNetCoreProjectSDKs.Items.RemoveAt(lsvDotNetCoreProjectSDKs.SelectedIndices[0]);
			cmdDeleteDotNetCoreProjectSDK.Enabled = false;

			lsvDotNetCoreAssembliesForSDK.Items.Clear();
			cmdAddDotNetCoreAssemblyToSDK.Enabled = false;
			cmdDeleteDotNetCoreAssemblyFromSDK.Enabled = false;
		}
	}

	private void lsvDotNetCoreAssembliesForSDK_SelectedIndexChanged(object sender, EventArgs e) {
		cmdDeleteDotNetCoreAssemblyFromSDK.Enabled = (lsvDotNetCoreAssembliesForSDK.SelectedItems.Count == 1);
	}

	/// <summary>
	/// Requires the shared folder, which is also where the file picker starts. The value returned
	/// by AskFilename is what the native, duplicate and CoreLib checks compare, and it is stored as
	/// is in both the list view and the map.
	/// </summary>
	private void cmdAddDotNetAssemblyToSDK_Click(object sender, EventArgs e) {
		if (DotNetReflection.NETCORE_SHARED_ASSEMBLY_FOLDER.Length == 0) {
			MessageUtility.ShowMessage(this, "The .NET Core shared assembly folder was not found.");
			return;
		}

		HashSet<string> currentAssignedAssemblies = new HashSet<string>();
		foreach (ListViewItem item in lsvDotNetCoreAssembliesForSDK.Items) {
			currentAssignedAssemblies.Add(item.Text);
		}

		string assemblyPath = Utility.AskFilename("Select a .NET Core Shared Assembly", "", ".dll", DotNetReflection.NETCORE_SHARED_ASSEMBLY_FOLDER, "", this);
		if (assemblyPath.Length > 0) {
			if (DotNetReflection.IsNativeAssembly(assemblyPath)) {
				MessageUtility.ShowMessage(this, "The file " + assemblyPath + " is a native dll, not a managed dll.");
				return;
			}

			if (currentAssignedAssemblies.Contains(assemblyPath)) {
				MessageUtility.ShowMessage(this, "The file " + assemblyPath + " is already in this list.");
				return;
			}

			if (assemblyPath.Equals(DotNetReflection.SYSTEM_PRIVATE_CORELIB + ".dll")) {
				MessageUtility.ShowMessage(this, DotNetReflection.SYSTEM_PRIVATE_CORELIB + ".dll is automatically resolved for every .NET Core project conversion.");
				return;
			}

			// The new item is not selected, so Delete stays disabled.
			lsvDotNetCoreAssembliesForSDK.Items.Add(new ListViewItem(assemblyPath));
			cmdDeleteDotNetCoreAssemblyFromSDK.Enabled = false;

			// Safe to index because the Add button is enabled only while an SDK is selected.
			string projectSDKName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;
			if (projectSDKToAssemblyMap.ContainsKey(projectSDKName)) {
				projectSDKToAssemblyMap[projectSDKName].Add(assemblyPath);
			}
		}
	}

	/// <summary>
	/// The assembly list holds items only while an SDK is selected, so that SDK can be read here.
	/// Remove drops the first matching name from the map list before the list-view item goes.
	/// </summary>
	private void cmdDeleteDotNetAssemblyFromSDK_Click(object sender, EventArgs e) {
		if (lsvDotNetCoreAssembliesForSDK.SelectedItems.Count == 1) {
			string assemblyName = lsvDotNetCoreAssembliesForSDK.SelectedItems[0].Text;
			string sdkName = lsvDotNetCoreProjectSDKs.SelectedItems[0].Text;
			if (projectSDKToAssemblyMap.ContainsKey(sdkName)) {
				projectSDKToAssemblyMap[sdkName].Remove(assemblyName);
			}
			lsvDotNetCoreAssembliesForSDK.Items.RemoveAt(lsvDotNetCoreAssembliesForSDK.SelectedIndices[0]);
			cmdDeleteDotNetCoreAssemblyFromSDK.Enabled = false;
		}
	}

	/// <summary>
	/// Same flow as the Core selection handler, reading projectSDKToAssemblyMapFW instead.
	/// </summary>
	private void lsvDotNetFrameworkProjectSDKs_SelectedIndexChanged(object sender, EventArgs e) {
		lsvDotNetFrameworkAssembliesForSDK.Items.Clear();
		cmdDeleteDotNetFrameworkAssemblyFromSDK.Enabled = false;

		if (lsvDotNetFrameworkProjectSDKs.SelectedItems.Count == 0) {
			cmdDeleteDotNetFrameworkProjectSDK.Enabled = false;
			cmdAddDotNetFrameworkAssemblyToSDK.Enabled = false;
			return;
		}

		cmdDeleteDotNetFrameworkProjectSDK.Enabled = true;
		cmdAddDotNetFrameworkAssemblyToSDK.Enabled = true;

		string projectSDKName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;

		List<string> assemblies;
		if (projectSDKToAssemblyMapFW.TryGetValue(projectSDKName, out assemblies)) {
			foreach (string assembly in assemblies) {
				lsvDotNetFrameworkAssembliesForSDK.Items.Add(new ListViewItem(assembly));
			}
		}
	}

	/// <summary>
	/// Same flow as adding a Core SDK: the text is cut at the first '/', a name that is not dotted
	/// only triggers a question, and an existing map entry is kept.
	/// </summary>
	private void cmdAddDotNetFrameworkProjectSDK_Click(object sender, EventArgs e) {
		List<string> currentSDKs = new List<string>();
		foreach (ListViewItem item in lsvDotNetFrameworkProjectSDKs.Items) {
			currentSDKs.Add(item.Text);
		}

		using (DialogGetNames dialog = new DialogGetNames("Add a .NET Project SDK", "SDK name", currentSDKs, false)) {
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				string sdkName = dialog.NameText;

				int slashIndex = sdkName.IndexOf('/');
				if (slashIndex > -1) {
					sdkName = sdkName.Substring(0, slashIndex);
				}

				if (!NameValidator.IsDottedName(sdkName)) {
					if (!MessageUtility.Ask(this, sdkName + " does not look like a typical shared .NET SDK (e.g., Microsoft.NET.Sdk). Continue?", true)) {
						return;
					}
				}

				lsvDotNetFrameworkProjectSDKs.Items.Add(new ListViewItem(sdkName));

				if (!projectSDKToAssemblyMapFW.ContainsKey(sdkName)) {
					projectSDKToAssemblyMapFW.Add(sdkName, new List<string>());
				}
			}
		}
	}

	/// <summary>
	/// "Microsoft.NET.Sdk" is protected here too. The SDK's assembly list goes with it, and the
	/// assembly pane is cleared.
	/// </summary>
	private void cmdDeleteDotNetFrameworkProjectSDK_Click(object sender, EventArgs e) {
		if (lsvDotNetFrameworkProjectSDKs.SelectedItems.Count == 1) {
			string sdkName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;

			if (sdkName.Equals("Microsoft.NET.Sdk")) {
				MessageUtility.ShowMessage(this, "The SDK 'Microsoft.NET.Sdk' must remain in the SDK list.");
				return;
			}

			if (projectSDKToAssemblyMapFW.ContainsKey(sdkName)) {
				projectSDKToAssemblyMapFW.Remove(sdkName);
			}

			lsvDotNetFrameworkProjectSDKs.Items.RemoveAt(lsvDotNetFrameworkProjectSDKs.SelectedIndices[0]);
			cmdDeleteDotNetFrameworkProjectSDK.Enabled = false;

			lsvDotNetFrameworkAssembliesForSDK.Items.Clear();
			cmdAddDotNetFrameworkAssemblyToSDK.Enabled = false;
			cmdDeleteDotNetFrameworkAssemblyFromSDK.Enabled = false;
		}
	}

	private void lsvDotNetFrameworkAssembliesForSDK_SelectedIndexChanged(object sender, EventArgs e) {
		cmdDeleteDotNetFrameworkAssemblyFromSDK.Enabled = (lsvDotNetFrameworkAssembliesForSDK.SelectedItems.Count == 1);
	}

	/// <summary>
	/// Takes a typed name rather than a file. The name has ".dll" stripped, must be dotted, and
	/// must be found in the GAC, which may rewrite the name through ref. mscorlib and System are
	/// refused because they are always resolved.
	/// </summary>
	private void cmdAddDotNetFrameworkAssemblyToSDK_Click(object sender, EventArgs e) {
		List<string> currentAssignedAssemblies = new List<string>();
		foreach (ListViewItem item in lsvDotNetFrameworkAssembliesForSDK.Items) {
			currentAssignedAssemblies.Add(item.Text);
		}

		using (DialogGetNames dialog = new DialogGetNames("Add .NET Framework GAC Assembly", "Assembly name", currentAssignedAssemblies, true)) {
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				string assemblyName = dialog.NameText;

				if (assemblyName.EndsWith(".dll")) {
					assemblyName = assemblyName.Substring(0, (assemblyName.Length) - (".dll".Length));
				}

				if (!NameValidator.IsDottedName(assemblyName)) {
					MessageUtility.ShowMessage(this, "The item '" + assemblyName + "' does not look like an assembly name.");
					return;
				}

				if (!DotNetReflection.AssemblyIsInGAC(ref assemblyName)) {
					MessageUtility.ShowMessage(this, "The converter cannot find the item '" + assemblyName + "' in the GAC (global assembly cache).");
					return;
				}

				if (assemblyName.Equals(DotNetReflection.MSCORLIB)) {
					MessageUtility.ShowMessage(this, "The '" + DotNetReflection.MSCORLIB + "' assembly is automatically resolved for every .NET Framework project conversion.");
					return;
				}

				if (assemblyName.Equals("System")) {
					MessageUtility.ShowMessage(this, "The 'System' assembly is automatically resolved for every .NET Framework project conversion.");
					return;
				}

				lsvDotNetFrameworkAssembliesForSDK.Items.Add(new ListViewItem(assemblyName));
				cmdDeleteDotNetFrameworkAssemblyFromSDK.Enabled = false;

				// The Add button is enabled only with an SDK selected, so index 0 exists.
				string projectSDKName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;
				if (projectSDKToAssemblyMapFW.ContainsKey(projectSDKName)) {
					projectSDKToAssemblyMapFW[projectSDKName].Add(assemblyName);
				}
			}
		}
	}

	/// <summary>
	/// Removes the first matching name from the selected SDK's list in the local map, then the
	/// list-view item.
	/// </summary>
	private void cmdDeleteDotNetFrameworkAssemblyFromSDK_Click(object sender, EventArgs e) {
		if (lsvDotNetFrameworkAssembliesForSDK.SelectedItems.Count == 1) {
			string assemblyName = lsvDotNetFrameworkAssembliesForSDK.SelectedItems[0].Text;
			string sdkName = lsvDotNetFrameworkProjectSDKs.SelectedItems[0].Text;
			if (projectSDKToAssemblyMapFW.ContainsKey(sdkName)) {
				projectSDKToAssemblyMapFW[sdkName].Remove(assemblyName);
			}
			lsvDotNetFrameworkAssembliesForSDK.Items.RemoveAt(lsvDotNetFrameworkAssembliesForSDK.SelectedIndices[0]);
			cmdDeleteDotNetFrameworkAssemblyFromSDK.Enabled = false;
		}
	}

	/// <summary>
	/// Disposes the component container when disposing, then lets the base form release its
	/// controls.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the three tab pages and wires every handler. AcceptButton makes Enter run
	/// cmdOK_Click, and CancelButton makes Esc close with DialogResult.Cancel. All four list views
	/// allow a single selection and sort ascending. Texts marked "&lt;set at runtime&gt;" are
	/// replaced by the constructor and SetAlwaysIncluded.
	/// </summary>
	private void InitializeComponent() {
		this.cmdCancel = new Button();
		this.cmdOK = new Button();
		this.tabControl1 = new TabControl();
		this.tabSnippetAndFolderConversion = new TabPage();
		this.lblAlwaysIncludedForSnippetAndFolder = new Label();
		this.rdoDotNetFrameworkAssemblies = new RadioButton();
		this.rdoDotNetCoreAssemblies = new RadioButton();
		this.cmdDeleteSnippetAndFolderAssembly = new Button();
		this.cmdAddSnippetAndFolderAssembly = new Button();
		this.lsvSnippetAndFolderAssemblies = new ListView();
		this.colSnippetAndFolderAssembly = new ColumnHeader();
		this.lblSnippetAndFolderAssemblies = new Label();
		this.tabNETCoreSDKProjects = new TabPage();
		this.label2 = new Label();
		this.cmdDeleteDotNetCoreProjectSDK = new Button();
		this.cmdAddDotNetCoreProjectSDK = new Button();
		this.lsvDotNetCoreProjectSDKs = new ListView();
		this.colDotNetCoreProjectSDK = new ColumnHeader();
		this.label1 = new Label();
		this.cmdDeleteDotNetCoreAssemblyFromSDK = new Button();
		this.cmdAddDotNetCoreAssemblyToSDK = new Button();
		this.lsvDotNetCoreAssembliesForSDK = new ListView();
		this.colDotNetCoreAssemblyForSDK = new ColumnHeader();
		this.lblSystemPrivateCoreLib = new Label();
		this.tabNETFrameworkSDKProjects = new TabPage();
		this.label3 = new Label();
		this.cmdDeleteDotNetFrameworkProjectSDK = new Button();
		this.cmdAddDotNetFrameworkProjectSDK = new Button();
		this.lsvDotNetFrameworkProjectSDKs = new ListView();
		this.colDotNetFrameworkProjectSDK = new ColumnHeader();
		this.label4 = new Label();
		this.cmdDeleteDotNetFrameworkAssemblyFromSDK = new Button();
		this.cmdAddDotNetFrameworkAssemblyToSDK = new Button();
		this.lsvDotNetFrameworkAssembliesForSDK = new ListView();
		this.colDotNetFrameworkAssemblyForSDK = new ColumnHeader();
		this.label5 = new Label();
		this.tabControl1.SuspendLayout();
		this.tabSnippetAndFolderConversion.SuspendLayout();
		this.tabNETCoreSDKProjects.SuspendLayout();
		this.tabNETFrameworkSDKProjects.SuspendLayout();
		this.SuspendLayout();

		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(561, 611);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(90, 32);
		this.cmdCancel.TabIndex = 2;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);

		this.cmdOK.Location = new Point(466, 611);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(90, 32);
		this.cmdOK.TabIndex = 1;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);

		this.tabControl1.Appearance = TabAppearance.FlatButtons;
		this.tabControl1.Controls.Add(this.tabSnippetAndFolderConversion);
		this.tabControl1.Controls.Add(this.tabNETCoreSDKProjects);
		this.tabControl1.Controls.Add(this.tabNETFrameworkSDKProjects);
		this.tabControl1.Location = new Point(12, 12);
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new Size(643, 592);
		this.tabControl1.TabIndex = 0;

		this.tabSnippetAndFolderConversion.BackColor = SystemColors.Window;
		this.tabSnippetAndFolderConversion.BorderStyle = BorderStyle.FixedSingle;
		this.tabSnippetAndFolderConversion.Controls.Add(this.lblAlwaysIncludedForSnippetAndFolder);
		this.tabSnippetAndFolderConversion.Controls.Add(this.rdoDotNetFrameworkAssemblies);
		this.tabSnippetAndFolderConversion.Controls.Add(this.rdoDotNetCoreAssemblies);
		this.tabSnippetAndFolderConversion.Controls.Add(this.cmdDeleteSnippetAndFolderAssembly);
		this.tabSnippetAndFolderConversion.Controls.Add(this.cmdAddSnippetAndFolderAssembly);
		this.tabSnippetAndFolderConversion.Controls.Add(this.lsvSnippetAndFolderAssemblies);
		this.tabSnippetAndFolderConversion.Controls.Add(this.lblSnippetAndFolderAssemblies);
		this.tabSnippetAndFolderConversion.Location = new Point(4, 28);
		this.tabSnippetAndFolderConversion.Name = "tabSnippetAndFolderConversion";
		this.tabSnippetAndFolderConversion.Padding = new Padding(3);
		this.tabSnippetAndFolderConversion.Size = new Size(635, 560);
		this.tabSnippetAndFolderConversion.TabIndex = 0;
		this.tabSnippetAndFolderConversion.Text = "Snippet && Folder Conversion";

		this.lblAlwaysIncludedForSnippetAndFolder.Location = new Point(12, 73);
		this.lblAlwaysIncludedForSnippetAndFolder.Name = "lblAlwaysIncludedForSnippetAndFolder";
		this.lblAlwaysIncludedForSnippetAndFolder.Size = new Size(607, 20);
		this.lblAlwaysIncludedForSnippetAndFolder.TabIndex = 2;
		this.lblAlwaysIncludedForSnippetAndFolder.Text = "<set at runtime>";

		this.rdoDotNetFrameworkAssemblies.Location = new Point(12, 12);
		this.rdoDotNetFrameworkAssemblies.Name = "optDotNetFrameworkAssemblies";
		this.rdoDotNetFrameworkAssemblies.Size = new Size(378, 24);
		this.rdoDotNetFrameworkAssemblies.TabIndex = 0;
		this.rdoDotNetFrameworkAssemblies.Text = "Use .NET Framework assemblies";
		this.rdoDotNetFrameworkAssemblies.UseVisualStyleBackColor = true;
		this.rdoDotNetFrameworkAssemblies.CheckedChanged += new EventHandler(this.rdoDotNetFrameworkAssemblies_CheckedChanged);

		this.rdoDotNetCoreAssemblies.Location = new Point(12, 37);
		this.rdoDotNetCoreAssemblies.Name = "optDotNetCoreAssemblies";
		this.rdoDotNetCoreAssemblies.Size = new Size(607, 24);
		this.rdoDotNetCoreAssemblies.TabIndex = 1;
		this.rdoDotNetCoreAssemblies.Text = "Use .NET Core assemblies";
		this.rdoDotNetCoreAssemblies.UseVisualStyleBackColor = true;
		this.rdoDotNetCoreAssemblies.CheckedChanged += new EventHandler(this.rdoDotNetCoreAssemblies_CheckedChanged);

		this.cmdDeleteSnippetAndFolderAssembly.Location = new Point(106, 511);
		this.cmdDeleteSnippetAndFolderAssembly.Name = "cmdDeleteSnippetAndFolderAssembly";
		this.cmdDeleteSnippetAndFolderAssembly.Size = new Size(90, 32);
		this.cmdDeleteSnippetAndFolderAssembly.TabIndex = 7;
		this.cmdDeleteSnippetAndFolderAssembly.Text = "&Delete";
		this.cmdDeleteSnippetAndFolderAssembly.UseVisualStyleBackColor = true;
		this.cmdDeleteSnippetAndFolderAssembly.Click += new EventHandler(this.cmdDelete_Click);

		this.cmdAddSnippetAndFolderAssembly.BackColor = SystemColors.Window;
		this.cmdAddSnippetAndFolderAssembly.Location = new Point(12, 511);
		this.cmdAddSnippetAndFolderAssembly.Name = "cmdAddSnippetAndFolderAssembly";
		this.cmdAddSnippetAndFolderAssembly.Size = new Size(90, 32);
		this.cmdAddSnippetAndFolderAssembly.TabIndex = 6;
		this.cmdAddSnippetAndFolderAssembly.Text = "&Add...";
		this.cmdAddSnippetAndFolderAssembly.UseVisualStyleBackColor = false;
		this.cmdAddSnippetAndFolderAssembly.Click += new EventHandler(this.cmdAddSnippetAndFolderAssembly_Click);

		this.lsvSnippetAndFolderAssemblies.Activation = ItemActivation.OneClick;
		this.lsvSnippetAndFolderAssemblies.Columns.AddRange(new ColumnHeader[] { this.colSnippetAndFolderAssembly });
		this.lsvSnippetAndFolderAssemblies.FullRowSelect = true;
		this.lsvSnippetAndFolderAssemblies.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvSnippetAndFolderAssemblies.HideSelection = false;
		this.lsvSnippetAndFolderAssemblies.Location = new Point(12, 127);
		this.lsvSnippetAndFolderAssemblies.MultiSelect = false;
		this.lsvSnippetAndFolderAssemblies.Name = "lsvSnippetAndFolderAssemblies";
		this.lsvSnippetAndFolderAssemblies.ShowItemToolTips = true;
		this.lsvSnippetAndFolderAssemblies.Size = new Size(608, 375);
		this.lsvSnippetAndFolderAssemblies.Sorting = SortOrder.Ascending;
		this.lsvSnippetAndFolderAssemblies.TabIndex = 5;
		this.lsvSnippetAndFolderAssemblies.UseCompatibleStateImageBehavior = false;
		this.lsvSnippetAndFolderAssemblies.View = View.Details;
		this.lsvSnippetAndFolderAssemblies.SelectedIndexChanged += new EventHandler(this.lsvSnippetAndFolderAssemblies_SelectedIndexChanged);

		this.colSnippetAndFolderAssembly.Text = "";
		this.colSnippetAndFolderAssembly.Width = 160;

		this.lblSnippetAndFolderAssemblies.Location = new Point(12, 102);
		this.lblSnippetAndFolderAssemblies.Name = "lblSnippetAndFolderAssemblies";
		this.lblSnippetAndFolderAssemblies.Size = new Size(607, 20);
		this.lblSnippetAndFolderAssemblies.TabIndex = 4;
		this.lblSnippetAndFolderAssemblies.Text = "<set at runtime>";

		this.tabNETCoreSDKProjects.BackColor = SystemColors.Window;
		this.tabNETCoreSDKProjects.BorderStyle = BorderStyle.FixedSingle;
		this.tabNETCoreSDKProjects.Controls.Add(this.label2);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdDeleteDotNetCoreProjectSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdAddDotNetCoreProjectSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.lsvDotNetCoreProjectSDKs);
		this.tabNETCoreSDKProjects.Controls.Add(this.label1);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdDeleteDotNetCoreAssemblyFromSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.cmdAddDotNetCoreAssemblyToSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.lsvDotNetCoreAssembliesForSDK);
		this.tabNETCoreSDKProjects.Controls.Add(this.lblSystemPrivateCoreLib);
		this.tabNETCoreSDKProjects.Location = new Point(4, 28);
		this.tabNETCoreSDKProjects.Name = "tabNETCoreSDKProjects";
		this.tabNETCoreSDKProjects.Padding = new Padding(3);
		this.tabNETCoreSDKProjects.Size = new Size(635, 560);
		this.tabNETCoreSDKProjects.TabIndex = 1;
		this.tabNETCoreSDKProjects.Text = ".NET Core SDK Projects";

		this.label2.Location = new Point(12, 12);
		this.label2.Name = "label2";
		this.label2.Size = new Size(608, 20);
		this.label2.TabIndex = 0;
		this.label2.Text = ".NET Core project SDKs:";

		this.cmdDeleteDotNetCoreProjectSDK.Location = new Point(106, 218);
		this.cmdDeleteDotNetCoreProjectSDK.Name = "cmdDeleteDotNetCoreProjectSDK";
		this.cmdDeleteDotNetCoreProjectSDK.Size = new Size(90, 32);
		this.cmdDeleteDotNetCoreProjectSDK.TabIndex = 3;
		this.cmdDeleteDotNetCoreProjectSDK.Text = "Delete";
		this.cmdDeleteDotNetCoreProjectSDK.UseVisualStyleBackColor = true;
		this.cmdDeleteDotNetCoreProjectSDK.Click += new EventHandler(this.cmdDeleteDotNetCoreProjectSDK_Click);

		this.cmdAddDotNetCoreProjectSDK.Location = new Point(12, 218);
		this.cmdAddDotNetCoreProjectSDK.Name = "cmdAddDotNetCoreProjectSDK";
		this.cmdAddDotNetCoreProjectSDK.Size = new Size(90, 32);
		this.cmdAddDotNetCoreProjectSDK.TabIndex = 2;
		this.cmdAddDotNetCoreProjectSDK.Text = "Add...";
		this.cmdAddDotNetCoreProjectSDK.UseVisualStyleBackColor = true;
		this.cmdAddDotNetCoreProjectSDK.Click += new EventHandler(this.cmdAddDotNetCoreProjectSDK_Click);

		this.lsvDotNetCoreProjectSDKs.Activation = ItemActivation.OneClick;
		this.lsvDotNetCoreProjectSDKs.Columns.AddRange(new ColumnHeader[] { this.colDotNetCoreProjectSDK });
		this.lsvDotNetCoreProjectSDKs.FullRowSelect = true;
		this.lsvDotNetCoreProjectSDKs.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvDotNetCoreProjectSDKs.HideSelection = false;
		this.lsvDotNetCoreProjectSDKs.Location = new Point(12, 37);
		this.lsvDotNetCoreProjectSDKs.MultiSelect = false;
		this.lsvDotNetCoreProjectSDKs.Name = "lsvDotNetCoreProjectSDKs";
		this.lsvDotNetCoreProjectSDKs.ShowItemToolTips = true;
		this.lsvDotNetCoreProjectSDKs.Size = new Size(608, 172);
		this.lsvDotNetCoreProjectSDKs.Sorting = SortOrder.Ascending;
		this.lsvDotNetCoreProjectSDKs.TabIndex = 1;
		this.lsvDotNetCoreProjectSDKs.UseCompatibleStateImageBehavior = false;
		this.lsvDotNetCoreProjectSDKs.View = View.Details;
		this.lsvDotNetCoreProjectSDKs.SelectedIndexChanged += new EventHandler(this.lsvDotNetCoreProjectSDKs_SelectedIndexChanged);

		this.colDotNetCoreProjectSDK.Text = "";
		this.colDotNetCoreProjectSDK.Width = 160;

		this.label1.Location = new Point(12, 305);
		this.label1.Name = "label1";
		this.label1.Size = new Size(608, 20);
		this.label1.TabIndex = 5;
		this.label1.Text = "Resolve these shared .NET Core assemblies for this SDK:";

		this.cmdDeleteDotNetCoreAssemblyFromSDK.Location = new Point(106, 511);
		this.cmdDeleteDotNetCoreAssemblyFromSDK.Name = "cmdDeleteDotNetCoreAssemblyFromSDK";
		this.cmdDeleteDotNetCoreAssemblyFromSDK.Size = new Size(90, 32);
		this.cmdDeleteDotNetCoreAssemblyFromSDK.TabIndex = 8;
		this.cmdDeleteDotNetCoreAssemblyFromSDK.Text = "&Delete";
		this.cmdDeleteDotNetCoreAssemblyFromSDK.UseVisualStyleBackColor = true;
		this.cmdDeleteDotNetCoreAssemblyFromSDK.Click += new EventHandler(this.cmdDeleteDotNetAssemblyFromSDK_Click);

		this.cmdAddDotNetCoreAssemblyToSDK.Location = new Point(12, 511);
		this.cmdAddDotNetCoreAssemblyToSDK.Name = "cmdAddDotNetCoreAssemblyToSDK";
		this.cmdAddDotNetCoreAssemblyToSDK.Size = new Size(90, 32);
		this.cmdAddDotNetCoreAssemblyToSDK.TabIndex = 7;
		this.cmdAddDotNetCoreAssemblyToSDK.Text = "&Add...";
		this.cmdAddDotNetCoreAssemblyToSDK.UseVisualStyleBackColor = true;
		this.cmdAddDotNetCoreAssemblyToSDK.Click += new EventHandler(this.cmdAddDotNetAssemblyToSDK_Click);

		this.lsvDotNetCoreAssembliesForSDK.Activation = ItemActivation.OneClick;
		this.lsvDotNetCoreAssembliesForSDK.Columns.AddRange(new ColumnHeader[] { this.colDotNetCoreAssemblyForSDK });
		this.lsvDotNetCoreAssembliesForSDK.FullRowSelect = true;
		this.lsvDotNetCoreAssembliesForSDK.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvDotNetCoreAssembliesForSDK.HideSelection = false;
		this.lsvDotNetCoreAssembliesForSDK.Location = new Point(12, 330);
		this.lsvDotNetCoreAssembliesForSDK.MultiSelect = false;
		this.lsvDotNetCoreAssembliesForSDK.Name = "lsvDotNetCoreAssembliesForSDK";
		this.lsvDotNetCoreAssembliesForSDK.ShowItemToolTips = true;
		this.lsvDotNetCoreAssembliesForSDK.Size = new Size(608, 172);
		this.lsvDotNetCoreAssembliesForSDK.Sorting = SortOrder.Ascending;
		this.lsvDotNetCoreAssembliesForSDK.TabIndex = 6;
		this.lsvDotNetCoreAssembliesForSDK.UseCompatibleStateImageBehavior = false;
		this.lsvDotNetCoreAssembliesForSDK.View = View.Details;
		this.lsvDotNetCoreAssembliesForSDK.SelectedIndexChanged += new EventHandler(this.lsvDotNetCoreAssembliesForSDK_SelectedIndexChanged);

		this.colDotNetCoreAssemblyForSDK.Text = "";
		this.colDotNetCoreAssemblyForSDK.Width = 160;

		this.lblSystemPrivateCoreLib.Location = new Point(12, 276);
		this.lblSystemPrivateCoreLib.Name = "lblSystemPrivateCoreLib";
		this.lblSystemPrivateCoreLib.Size = new Size(608, 20);
		this.lblSystemPrivateCoreLib.TabIndex = 4;
		this.lblSystemPrivateCoreLib.Text = "Note: System.Private.CoreLib is always resolved for project conversions";

		this.tabNETFrameworkSDKProjects.BackColor = SystemColors.Window;
		this.tabNETFrameworkSDKProjects.BorderStyle = BorderStyle.FixedSingle;
		this.tabNETFrameworkSDKProjects.Controls.Add(this.label3);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdDeleteDotNetFrameworkProjectSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdAddDotNetFrameworkProjectSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.lsvDotNetFrameworkProjectSDKs);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.label4);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdDeleteDotNetFrameworkAssemblyFromSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.cmdAddDotNetFrameworkAssemblyToSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.lsvDotNetFrameworkAssembliesForSDK);
		this.tabNETFrameworkSDKProjects.Controls.Add(this.label5);
		this.tabNETFrameworkSDKProjects.Location = new Point(4, 28);
		this.tabNETFrameworkSDKProjects.Name = "tabNETFrameworkSDKProjects";
		this.tabNETFrameworkSDKProjects.Size = new Size(635, 560);
		this.tabNETFrameworkSDKProjects.TabIndex = 2;
		this.tabNETFrameworkSDKProjects.Text = ".NET Framework SDK Projects";

		this.label3.Location = new Point(12, 12);
		this.label3.Name = "label3";
		this.label3.Size = new Size(608, 20);
		this.label3.TabIndex = 0;
		this.label3.Text = ".NET Framework project SDKs:";

		this.cmdDeleteDotNetFrameworkProjectSDK.Location = new Point(106, 218);
		this.cmdDeleteDotNetFrameworkProjectSDK.Name = "cmdDeleteDotNetFrameworkProjectSDK";
		this.cmdDeleteDotNetFrameworkProjectSDK.Size = new Size(90, 32);
		this.cmdDeleteDotNetFrameworkProjectSDK.TabIndex = 3;
		this.cmdDeleteDotNetFrameworkProjectSDK.Text = "Delete";
		this.cmdDeleteDotNetFrameworkProjectSDK.UseVisualStyleBackColor = true;
		this.cmdDeleteDotNetFrameworkProjectSDK.Click += new EventHandler(this.cmdDeleteDotNetFrameworkProjectSDK_Click);

		this.cmdAddDotNetFrameworkProjectSDK.Location = new Point(12, 218);
		this.cmdAddDotNetFrameworkProjectSDK.Name = "cmdAddDotNetFrameworkProjectSDK";
		this.cmdAddDotNetFrameworkProjectSDK.Size = new Size(90, 32);
		this.cmdAddDotNetFrameworkProjectSDK.TabIndex = 2;
		this.cmdAddDotNetFrameworkProjectSDK.Text = "Add...";
		this.cmdAddDotNetFrameworkProjectSDK.UseVisualStyleBackColor = true;
		this.cmdAddDotNetFrameworkProjectSDK.Click += new EventHandler(this.cmdAddDotNetFrameworkProjectSDK_Click);

		this.lsvDotNetFrameworkProjectSDKs.Activation = ItemActivation.OneClick;
		this.lsvDotNetFrameworkProjectSDKs.Columns.AddRange(new ColumnHeader[] { this.colDotNetFrameworkProjectSDK });
		this.lsvDotNetFrameworkProjectSDKs.FullRowSelect = true;
		this.lsvDotNetFrameworkProjectSDKs.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvDotNetFrameworkProjectSDKs.HideSelection = false;
		this.lsvDotNetFrameworkProjectSDKs.Location = new Point(12, 37);
		this.lsvDotNetFrameworkProjectSDKs.MultiSelect = false;
		this.lsvDotNetFrameworkProjectSDKs.Name = "lsvDotNetFrameworkProjectSDKs";
		this.lsvDotNetFrameworkProjectSDKs.ShowItemToolTips = true;
		this.lsvDotNetFrameworkProjectSDKs.Size = new Size(608, 172);
		this.lsvDotNetFrameworkProjectSDKs.Sorting = SortOrder.Ascending;
		this.lsvDotNetFrameworkProjectSDKs.TabIndex = 1;
		this.lsvDotNetFrameworkProjectSDKs.UseCompatibleStateImageBehavior = false;
		this.lsvDotNetFrameworkProjectSDKs.View = View.Details;
		this.lsvDotNetFrameworkProjectSDKs.SelectedIndexChanged += new EventHandler(this.lsvDotNetFrameworkProjectSDKs_SelectedIndexChanged);

		this.colDotNetFrameworkProjectSDK.Text = "";
		this.colDotNetFrameworkProjectSDK.Width = 160;

		this.label4.Location = new Point(12, 305);
		this.label4.Name = "label4";
		this.label4.Size = new Size(608, 20);
		this.label4.TabIndex = 5;
		this.label4.Text = "Resolve these .NET Framework GAC assemblies for this SDK:";

		this.cmdDeleteDotNetFrameworkAssemblyFromSDK.Location = new Point(106, 511);
		this.cmdDeleteDotNetFrameworkAssemblyFromSDK.Name = "cmdDeleteDotNetFrameworkAssemblyFromSDK";
		this.cmdDeleteDotNetFrameworkAssemblyFromSDK.Size = new Size(90, 32);
		this.cmdDeleteDotNetFrameworkAssemblyFromSDK.TabIndex = 8;
		this.cmdDeleteDotNetFrameworkAssemblyFromSDK.Text = "&Delete";
		this.cmdDeleteDotNetFrameworkAssemblyFromSDK.UseVisualStyleBackColor = true;
		this.cmdDeleteDotNetFrameworkAssemblyFromSDK.Click += new EventHandler(this.cmdDeleteDotNetFrameworkAssemblyFromSDK_Click);

		this.cmdAddDotNetFrameworkAssemblyToSDK.Location = new Point(12, 511);
		this.cmdAddDotNetFrameworkAssemblyToSDK.Name = "cmdAddDotNetFrameworkAssemblyToSDK";
		this.cmdAddDotNetFrameworkAssemblyToSDK.Size = new Size(90, 32);
		this.cmdAddDotNetFrameworkAssemblyToSDK.TabIndex = 7;
		this.cmdAddDotNetFrameworkAssemblyToSDK.Text = "&Add...";
		this.cmdAddDotNetFrameworkAssemblyToSDK.UseVisualStyleBackColor = true;
		this.cmdAddDotNetFrameworkAssemblyToSDK.Click += new EventHandler(this.cmdAddDotNetFrameworkAssemblyToSDK_Click);

		this.lsvDotNetFrameworkAssembliesForSDK.Activation = ItemActivation.OneClick;
		this.lsvDotNetFrameworkAssembliesForSDK.Columns.AddRange(new ColumnHeader[] { this.colDotNetFrameworkAssemblyForSDK });
		this.lsvDotNetFrameworkAssembliesForSDK.FullRowSelect = true;
		this.lsvDotNetFrameworkAssembliesForSDK.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvDotNetFrameworkAssembliesForSDK.HideSelection = false;
		this.lsvDotNetFrameworkAssembliesForSDK.Location = new Point(12, 330);
		this.lsvDotNetFrameworkAssembliesForSDK.MultiSelect = false;
		this.lsvDotNetFrameworkAssembliesForSDK.Name = "lsvDotNetFrameworkAssembliesForSDK";
		this.lsvDotNetFrameworkAssembliesForSDK.ShowItemToolTips = true;
		this.lsvDotNetFrameworkAssembliesForSDK.Size = new Size(608, 172);
		this.lsvDotNetFrameworkAssembliesForSDK.Sorting = SortOrder.Ascending;
		this.lsvDotNetFrameworkAssembliesForSDK.TabIndex = 6;
		this.lsvDotNetFrameworkAssembliesForSDK.UseCompatibleStateImageBehavior = false;
		this.lsvDotNetFrameworkAssembliesForSDK.View = View.Details;
		this.lsvDotNetFrameworkAssembliesForSDK.SelectedIndexChanged += new EventHandler(this.lsvDotNetFrameworkAssembliesForSDK_SelectedIndexChanged);

		this.colDotNetFrameworkAssemblyForSDK.Text = "";
		this.colDotNetFrameworkAssemblyForSDK.Width = 160;

		this.label5.Location = new Point(12, 276);
		this.label5.Name = "label5";
		this.label5.Size = new Size(608, 20);
		this.label5.TabIndex = 4;
		this.label5.Text = "Note: mscorlib and System are always resolved for project conversions";

		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120f, 120f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(666, 656);
		this.Controls.Add(this.tabControl1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new Size(501, 346);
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
