/*
 * Lets the user edit two linked tables: a map from an original type name to its replacement type,
 * and per-type lists of member replacements keyed by that same original name. The constructor
 * takes both dictionaries from WelvaRex and fills the type list. Selecting a type row clears the
 * member list and refills it through Clear and ListMemberNames. Add, edit and delete handlers
 * change the dictionaries first and then the list views. OK passes both dictionaries to WelvaRex's
 * save methods before closing, and the window size is restored at construction and saved on close.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System;


partial class frmTypeAndMemberReplacements : DorbevoCopyrightForm
{

	#region Constructors

	public frmTypeAndMemberReplacements()
	{
		InitializeComponent();

		Text = "Type and Member Replacements";


		#region Problem with the ListView Anchor setting for a Windows Forms application with scaling enabled at higher DPI

		// Workaround for a known issue with the built-in
		// Anchor setting of the ListView control at higher DPI.

		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

		// Only the panel and the member list stretch vertically, and the class list stretches
		// sideways only, so extra height goes to the member list while its buttons follow the
		// bottom edge.
		panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdEditMember.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdDeleteMember.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdAddMember.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		lsvMembers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

		lsvClasses.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;


		// The resizers are built after the anchors are set; OnLoad and OnResize still check them
		// for null before use.
		classListColumns = new ListViewColumnResizer(lsvClasses, this);
		memberListColumns = new ListViewColumnResizer(lsvMembers, this);

		#endregion


		WindowSettings.RestoreSize(this);

		// These fields refer to whatever dictionaries WelvaRex exposes, so edits here act on those
		// objects directly; Cancel does not roll them back unless WelvaRex hands out copies.
		typeReplacements = WelvaRex.EditableTypeReplacements;
		memberReplacements = WelvaRex.EditableMemberReplacements;
		FillList();

		// No row is selected yet, so every button that acts on a selection starts disabled;
		// OnSelectedIndexChanged_ClassNameListView enables the type buttons for a single
		// selection.
		cmdEditClass.Enabled = false;
		cmdDeleteClass.Enabled = false;
		cmdAddMember.Enabled = false;
		cmdEditMember.Enabled = false;
		cmdDeleteMember.Enabled = false;
	}

	#endregion


	#region Fields and Properties

	/// <summary>
	/// Set in OnShown; until then OnResize skips column fitting for the resize events raised while
	/// the form is built and loaded.
	/// </summary>
	private bool formShown;

	/// <summary>
	/// Keyed by original type name, the same keys as typeReplacements; a type may map to an empty
	/// list, and deleting a type asks for confirmation only when its list is non-empty.
	/// </summary>
	private readonly Dictionary<string, List<MemberReplacement>> memberReplacements;
	private readonly Dictionary<string, string> typeReplacements;

	#endregion



	#region Methods

	/// <summary>
	/// Called once from the constructor; it only adds rows, so a second call would duplicate them,
	/// and the list view's ascending Sorting sets the row order.
	/// </summary>
	private void FillList()
	{
		foreach (string typeName in typeReplacements.Keys)
		{
			ListViewItem item = new ListViewItem();
			item.Text = typeName;
			item.SubItems.Add(typeReplacements[typeName]);
			lsvClasses.Items.Add(item);
		}
	}


	#region Help

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		Common.ShowHelp("type-and-member-replacements");

		// Setting Cancel stops the form from entering the help-cursor mode after the help page has
		// been opened.
		e.Cancel = true;
	}

	#endregion


	#region OK, Cancel Buttons

	private void OnClick_OK(object sender, System.EventArgs e)
	{
		// Both dictionaries are saved before _g724 runs and before the dialog closes with OK.
		WelvaRex.SaveTypeReplacements(typeReplacements);
		WelvaRex.SaveMemberReplacements(memberReplacements);

		StatementConversions._g724();

		DialogResult = DialogResult.OK;

		Close();
	}

	/// <summary>
	/// The designer gives this button DialogResult.Cancel, so the caller sees Cancel; nothing is
	/// saved here.
	/// </summary>
	private void OnClick_Cancel(object sender, System.EventArgs e)
	{
		Close();
	}

	#endregion


	#region Type and Member Name Lists

	/// <summary>
	/// Empties only the member list and disables its Edit and Delete buttons; the type list and its
	/// buttons are left as they are.
	/// </summary>
	private void Clear()
	{
		lsvMembers.Items.Clear();
		cmdEditMember.Enabled = false;
		cmdDeleteMember.Enabled = false;
	}


	#region Class Name List

	/// <summary>
	/// Adding a name that already exists replaces its replacement type in the dictionary, and an
	/// empty member list is created only when none exists, so existing member replacements for that
	/// name are kept.
	/// </summary>
	private void OnClick_AddClass(object sender, System.EventArgs e)
	{
		using (frmTypeReplacement f = new frmTypeReplacement("", "", typeReplacements))
		{
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				string newClassName = f.OriginalType;
				string newReplacementName = f.ReplacementType;

				if (typeReplacements.ContainsKey(newClassName))
				{
					typeReplacements.Remove(newClassName);
				}
				typeReplacements.Add(newClassName, newReplacementName);

				ListViewItem item = new ListViewItem();
				item.Text = newClassName;
				item.SubItems.Add(newReplacementName);
				lsvClasses.Items.Add(item);

				if (!memberReplacements.ContainsKey(newClassName))
				{
					memberReplacements.Add(newClassName, new List<MemberReplacement>());
				}
			}
		}
	}

	private void OnClick_EditClass(object sender, System.EventArgs e)
	{
		if (EditSelectedClass())
		{
			Clear();
			ListMemberNames();
		}
	}

	/// <summary>
	/// Removes the selected type from both dictionaries and from the list, asking first only when
	/// it has member replacements; declining leaves everything unchanged.
	/// </summary>
	private void OnClick_DeleteClass(object sender, System.EventArgs e)
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			if (memberReplacements.ContainsKey(className))
			{
				if (memberReplacements[className].Count > 0)
				{
					if (!MsgBox.Confirm(this, "There are replacements specified for this class - are you sure you want to delete it?", true))
					{
						return;
					}
				}
				memberReplacements.Remove(className);
			}

			if (typeReplacements.ContainsKey(className))
			{
				typeReplacements.Remove(className);
			}

			lsvClasses.Items.Remove(lsvClasses.SelectedItems[0]);

			Clear();
		}
	}

	private void OnDoubleClick_ClassNameListView(object sender, System.EventArgs e)
	{
		if (EditSelectedClass())
		{
			Clear();
			ListMemberNames();
		}
	}

	/// <summary>
	/// Returns true only when the dialog is accepted with a changed original name; an accepted edit
	/// that keeps the name still updates the dictionary and row but returns false. On a rename from
	/// Foo to Bar with no Bar entry, Foo's member list moves to the key Bar, or a new empty list is
	/// made if Foo had none.
	/// </summary>
	private bool EditSelectedClass()
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;
			string oldReplacementName;
			if (typeReplacements.ContainsKey(className))
			{
				oldReplacementName = typeReplacements[className];
			}
			else
			{
				oldReplacementName = "";
			}

			using (frmTypeReplacement f = new frmTypeReplacement(className, oldReplacementName, typeReplacements))
			{
				if (f.ShowDialog(this) == DialogResult.OK)
				{
					string newClassName = f.OriginalType;
					string newReplacementName = f.ReplacementType;

					if (typeReplacements.ContainsKey(className))
					{
						typeReplacements.Remove(className);
					}
					if (typeReplacements.ContainsKey(newClassName))
					{
						typeReplacements.Remove(newClassName);
					}

					typeReplacements.Add(newClassName, newReplacementName);

					// The old row is removed and a new one added, so Sorting places it by its new
					// name and the new row is not selected.
					lsvClasses.Items.Remove(lsvClasses.SelectedItems[0]);

					ListViewItem item = new ListViewItem();
					item.Text = newClassName;
					item.SubItems.Add(newReplacementName);
					lsvClasses.Items.Add(item);

					if (className != newClassName)
					{
						if (!memberReplacements.ContainsKey(newClassName))
						{
							if (memberReplacements.ContainsKey(className))
							{
								List<MemberReplacement> oldMemberList = memberReplacements[className];
								memberReplacements.Add(newClassName, oldMemberList);
								memberReplacements.Remove(className);
							}
							else
							{
								memberReplacements.Add(newClassName, new List<MemberReplacement>());
							}
						}
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Runs on selection and on deselection; with nothing selected, Clear empties the member list
	/// and ListMemberNames adds nothing.
	/// </summary>
	private void OnSelectedIndexChanged_ClassNameListView(object sender, System.EventArgs e)
	{
		cmdAddMember.Enabled = lsvClasses.SelectedItems.Count == 1;
		cmdEditClass.Enabled = lsvClasses.SelectedItems.Count == 1;
		cmdDeleteClass.Enabled = lsvClasses.SelectedItems.Count == 1;

		Clear();

		ListMemberNames();
	}

	#endregion


	#region Member List

	/// <summary>
	/// The new entry goes to the end of the selected type's list, and the list is created if the
	/// key is missing.
	/// </summary>
	private void OnClick_AddMember(object sender, System.EventArgs e)
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			using (frmMemberReplacement f = new frmMemberReplacement(true, null, className, memberReplacements))
			{
				if (f.ShowDialog(this) == DialogResult.OK)
				{
					MemberReplacement newMemberData = f.Replacement;

					if (memberReplacements.ContainsKey(className))
					{
						memberReplacements[className].Add(newMemberData);
					}
					else
					{
						memberReplacements.Add(className, new List<MemberReplacement>() { newMemberData });
					}

					AddMemberDataToList(newMemberData);
				}
			}
		}
	}

	/// <summary>
	/// Tag holds the MemberReplacement itself so delete and edit can locate that object in the
	/// type's list.
	/// </summary>
	private void AddMemberDataToList(MemberReplacement memberData)
	{
		ListViewItem item = new ListViewItem();
		item.Text = memberData.OriginalName;
		string replacementName = memberData.MemberTypeName;
		item.SubItems.Add(replacementName);
		item.SubItems.Add(memberData.OriginalArgumentCount.ToString());
		item.Tag = memberData;
		lsvMembers.Items.Add(item);
	}

	private void OnClick_EditMember(object sender, System.EventArgs e)
	{
		if (EditSelectedMember())
		{
			Clear();
			ListMemberNames();
		}
	}

	/// <summary>
	/// Removes the selected row's Tag object from the selected type's list, then rebuilds the
	/// member list.
	/// </summary>
	private void OnClick_DeleteMember(object sender, System.EventArgs e)
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			if (memberReplacements.ContainsKey(className))
			{
				if (lsvMembers.SelectedItems.Count > 0)
				{
					MemberReplacement memberData = (MemberReplacement)lsvMembers.SelectedItems[0].Tag;
					if (memberData != null)
					{
						memberReplacements[className].Remove(memberData);
						Clear();
						ListMemberNames();
					}
				}
			}
		}
	}

	private void OnDoubleClick_MemberListView(object sender, System.EventArgs e)
	{
		if (EditSelectedMember())
		{
			Clear();
			ListMemberNames();
		}
	}

	private void OnSelectedIndexChanged_MemberListView(object sender, System.EventArgs e)
	{
		cmdEditMember.Enabled = lsvMembers.SelectedItems.Count == 1;
		cmdDeleteMember.Enabled = lsvMembers.SelectedItems.Count == 1;
	}


	/// <summary>
	/// Adds rows for the selected type without clearing first, so each caller runs Clear before it.
	/// </summary>
	private void ListMemberNames()
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			if (memberReplacements.ContainsKey(className))
			{
				foreach (MemberReplacement memberData in memberReplacements[className])
				{
					AddMemberDataToList(memberData);
				}
			}
		}
	}

	/// <summary>
	/// The edited entry keeps its position: with list [A, B, C] and B at index 1, RemoveAt leaves
	/// two items, 1 is not equal to Count, so the new entry is inserted at 1; editing C at index 2
	/// leaves Count at 2, so it is appended.
	/// </summary>
	private bool EditSelectedMember()
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			MemberReplacement selectedMember = (MemberReplacement)lsvMembers.SelectedItems[0].Tag;

			int selectedMemberIndex = memberReplacements[className].IndexOf(selectedMember);

			using (frmMemberReplacement f = new frmMemberReplacement(false, selectedMember, className, memberReplacements))
			{
				if (f.ShowDialog(this) == DialogResult.OK)
				{
					memberReplacements[className].RemoveAt(selectedMemberIndex);

					MemberReplacement newMemberData = f.Replacement;

					if (selectedMemberIndex == memberReplacements[className].Count)
					{
						memberReplacements[className].Add(newMemberData);
					}
					else
					{
						memberReplacements[className].Insert(selectedMemberIndex, newMemberData);
					}

					lsvClasses.SelectedItems[0].Tag = newMemberData;

					return true;
				}
			}
		}
		return false;
	}

	#endregion

	#endregion


	#region Resizing

	/// <summary>
	/// Marks the form as shown so later resizes refit the columns.
	/// </summary>
	protected override void OnShown(System.EventArgs e)
	{
		base.OnShown(e);

		formShown = true;
	}

	/// <summary>
	/// After the form is shown, each resize refits both list views' columns and repaints the form.
	/// </summary>
	protected override void OnResize(System.EventArgs e)
	{
		base.OnResize(e);

		if (formShown)
		{
			if (classListColumns != null && memberListColumns != null)
			{
				classListColumns.ResizeColumns();
				memberListColumns.ResizeColumns();
			}
			Invalidate();
		}
	}

	#endregion


	#region Column Widget Settings

	private readonly ListViewColumnResizer classListColumns;
	private readonly ListViewColumnResizer memberListColumns;

	/// <summary>
	/// Fits the columns once at load, since OnResize does not fit them before the form is shown.
	/// </summary>
	protected override void OnLoad(System.EventArgs e)
	{
		base.OnLoad(e);

		if (classListColumns != null && memberListColumns != null)
		{
			classListColumns.ResizeColumns();
			memberListColumns.ResizeColumns();
		}
	}

	#endregion


	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);

		// Called before the form closes so that the counterpart of the constructor's WindowSettings call
		// runs on every close path, OK or Cancel.
		WindowSettings.SaveSize(this);
	}


	/// <summary>
	/// Disposes the designer's component container when present, then lets the base form release
	/// the rest.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#endregion

}
