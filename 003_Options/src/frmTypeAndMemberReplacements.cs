internal partial class frmTypeAndMemberReplacements : BaseForm
{
	/// <summary>
	/// Maps each original type name to its list of member replacements. Its keys are kept in step
	/// with typeReplacements: adding or renaming a type also creates or moves its list here. Edits
	/// act directly on the dictionary taken from MemberReplacements.Replacements.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberReplacementEntry>> memberReplacements;
	/// <summary>
	/// Maps an original type name to its replacement type name. It feeds the class list and is
	/// written back through TypeReplacements.Save when OK is pressed.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<string, string> typeReplacements;
	private readonly ListViewColumnSizer classesColumnSizer;
	private readonly ListViewColumnSizer membersColumnSizer;

	/// <summary>
	/// Set in OnShown so that OnResize only sizes columns after the form is on screen. Resize
	/// events raised earlier are ignored, and OnLoad does the first sizing instead.
	/// </summary>
	private bool isShown;

	public frmTypeAndMemberReplacements()
	{
		InitializeComponent();

		Text = "Type and Member Replacements";

		classesColumnSizer = new ListViewColumnSizer(lsvClasses, this);
		membersColumnSizer = new ListViewColumnSizer(lsvMembers, this);

		FormLayoutSettings.LoadSettings(this);

		typeReplacements = TypeReplacements.Replacements;
		memberReplacements = MemberReplacements.Replacements;

		// The class list is filled from the dictionary's keys. No row is selected yet, so the
		// buttons below stay disabled until lsvClasses_SelectedIndexChanged enables them.
		LoadTypeReplacements();

		cmdEditClass.Enabled = false;
		cmdDeleteClass.Enabled = false;

		cmdAddMember.Enabled = false;
		cmdEditMember.Enabled = false;
		cmdDeleteMember.Enabled = false;
	}

	/// <summary>
	/// Adds one row per original type, with the replacement type in the second column. The list
	/// view sorts the rows itself, because Sorting is Ascending.
	/// </summary>
	private void LoadTypeReplacements()
	{
		foreach (string className in typeReplacements.Keys)
		{
			System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();

			item.Text = className;

			item.SubItems.Add(typeReplacements[className]);

			lsvClasses.Items.Add(item);
		}
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		HelpLauncher.ShowHelpTopic("type-and-member-replacements");

		// Cancelling the event stops the default Help-button handling after the help topic has
		// been opened.
		e.Cancel = true;
	}

	/// <summary>
	/// Writes both dictionaries back before closing, so their saved state is whatever the add, edit
	/// and delete handlers left in them.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		TypeReplacements.Save(typeReplacements);
		MemberReplacements.Save(memberReplacements);

		DialogResult = System.Windows.Forms.DialogResult.OK;

		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Empties the member list. Edit and Delete are disabled because no member row can be selected
	/// now. Callers that want members shown call LoadMembers next.
	/// </summary>
	private void ClearMembers()
	{
		lsvMembers.Items.Clear();

		cmdEditMember.Enabled = false;
		cmdDeleteMember.Enabled = false;
	}

	private void cmdAddClass_Click(object sender, System.EventArgs e)
	{
		using (frmTypeReplacement dialog = new frmTypeReplacement("", "", typeReplacements))
		{
			if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				string originalType = dialog.OriginalType;
				string replacementType = dialog.ReplacementType;

				// Removing the key before Add makes an existing original type take the new
				// replacement, where a plain Add would throw on the duplicate key.
				if (typeReplacements.ContainsKey(originalType))
					typeReplacements.Remove(originalType);

				typeReplacements.Add(originalType, replacementType);

				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();

				item.Text = originalType;
				item.SubItems.Add(replacementType);

				lsvClasses.Items.Add(item);

				// Gives the new type an empty member list, so later member edits find a list under
				// its key.
				if (!memberReplacements.ContainsKey(originalType))
					memberReplacements.Add(originalType, new System.Collections.Generic.List<MemberReplacementEntry>());
			}
		}
	}

	private void cmdEditClass_Click(object sender, System.EventArgs e)
	{
		if (EditSelectedClass())
		{
			ClearMembers();
			LoadMembers();
		}
	}

	private void cmdDeleteClass_Click(object sender, System.EventArgs e)
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			if (memberReplacements.ContainsKey(className))
			{
				// Confirmation is asked only when the type has at least one member replacement. If
				// the user declines, the method returns before anything is removed.
				if (memberReplacements[className].Count > 0 && !MessageBoxHelper.Confirm(this, "There are replacements specified for this class - are you sure you want to delete it?", true))
					return;

				memberReplacements.Remove(className);
			}

			if (typeReplacements.ContainsKey(className))
				typeReplacements.Remove(className);

			lsvClasses.Items.Remove(lsvClasses.SelectedItems[0]);

			ClearMembers();
		}
	}

	private void lsvClasses_DoubleClick(object sender, System.EventArgs e)
	{
		if (EditSelectedClass())
		{
			ClearMembers();
			LoadMembers();
		}
	}

	/// <summary>
	/// Returns true only when the dialog is confirmed and the original type name has changed.
	/// Callers then reload the member list, which now sits under the new name. A confirmed edit
	/// that keeps the name still updates the replacement and the row, but returns false.
	/// </summary>
	private bool EditSelectedClass()
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;
			string replacementType;

			if (typeReplacements.ContainsKey(className))
				replacementType = typeReplacements[className];
			else
				replacementType = "";

			using (frmTypeReplacement dialog = new frmTypeReplacement(className, replacementType, typeReplacements))
			{
				if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					string originalType = dialog.OriginalType;
					string newReplacementType = dialog.ReplacementType;

					// Both the old and the new key are removed, so the new name ends up with
					// exactly one mapping and replaces any mapping it already had.
					if (typeReplacements.ContainsKey(className))
						typeReplacements.Remove(className);

					if (typeReplacements.ContainsKey(originalType))
						typeReplacements.Remove(originalType);

					typeReplacements.Add(originalType, newReplacementType);

					lsvClasses.Items.Remove(lsvClasses.SelectedItems[0]);

					System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();

					item.Text = originalType;
					item.SubItems.Add(newReplacementType);

					lsvClasses.Items.Add(item);

					// On a rename, for example A to B where B has no member list, A's list is
					// moved to B. If B already has a list, B keeps its own list and A's list stays
					// under A.
					if (className != originalType)
					{
						if (!memberReplacements.ContainsKey(originalType))
						{
							if (memberReplacements.ContainsKey(className))
							{
								System.Collections.Generic.List<MemberReplacementEntry> replacementsList = memberReplacements[className];
								memberReplacements.Add(originalType, replacementsList);
								memberReplacements.Remove(className);
							}
							else
								memberReplacements.Add(originalType, new System.Collections.Generic.List<MemberReplacementEntry>());
						}

						return true;
					}
				}
			}
		}

		return false;
	}

	private void lsvClasses_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		// Add Member, Edit and Delete are enabled only when exactly one type row is selected. The
		// member list is then rebuilt for that selection, or left empty when nothing is selected.
		cmdAddMember.Enabled = lsvClasses.SelectedItems.Count == 1;
		cmdEditClass.Enabled = lsvClasses.SelectedItems.Count == 1;
		cmdDeleteClass.Enabled = lsvClasses.SelectedItems.Count == 1;

		ClearMembers();
		LoadMembers();
	}

	private void cmdAddMember_Click(object sender, System.EventArgs e)
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			using (frmMemberReplacement dialog = new frmMemberReplacement(true, null, className, memberReplacements))
			{
				if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					MemberReplacementEntry replacement = dialog.Replacement;

					// The else branch creates the list if the type has no entry yet.
					if (memberReplacements.ContainsKey(className))
						memberReplacements[className].Add(replacement);
					else
						memberReplacements.Add(className, new System.Collections.Generic.List<MemberReplacementEntry>() { replacement });

					AddMemberItem(replacement);
				}
			}
		}
	}

	/// <summary>
	/// The row's Tag holds the entry itself. The edit and delete handlers read it back from the
	/// selected row to find the entry in the type's list.
	/// </summary>
	private void AddMemberItem(MemberReplacementEntry replacement)
	{
		System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();

		item.Text = replacement.MemberName;

		string memberType = replacement.MemberTypeName;

		item.SubItems.Add(memberType);
		item.SubItems.Add(replacement.ArgumentCount.ToString());

		item.Tag = replacement;

		lsvMembers.Items.Add(item);
	}

	private void cmdEditMember_Click(object sender, System.EventArgs e)
	{
		if (EditSelectedMember())
		{
			ClearMembers();
			LoadMembers();
		}
	}

	private void cmdDeleteMember_Click(object sender, System.EventArgs e)
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			if (memberReplacements.ContainsKey(className) && lsvMembers.SelectedItems.Count > 0)
			{
				MemberReplacementEntry replacement = (MemberReplacementEntry)lsvMembers.SelectedItems[0].Tag;

				if (replacement != null)
				{
					// The entry is removed from the type's list by the reference stored in the
					// row's Tag. The member rows are then rebuilt from the list.
					memberReplacements[className].Remove(replacement);

					ClearMembers();
					LoadMembers();
				}
			}
		}
	}

	private void lsvMembers_DoubleClick(object sender, System.EventArgs e)
	{
		if (EditSelectedMember())
		{
			ClearMembers();
			LoadMembers();
		}
	}

	private void lsvMembers_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		cmdEditMember.Enabled = lsvMembers.SelectedItems.Count == 1;
		cmdDeleteMember.Enabled = lsvMembers.SelectedItems.Count == 1;
	}

	/// <summary>
	/// Appends rows for the selected type's members without clearing first. Each caller runs
	/// ClearMembers before it to avoid duplicate rows.
	/// </summary>
	private void LoadMembers()
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			if (memberReplacements.ContainsKey(className))
			{
				foreach (MemberReplacementEntry replacement in memberReplacements[className])
				{
					AddMemberItem(replacement);
				}
			}
		}
	}

	/// <summary>
	/// The entry's position is recorded before the dialog opens. On OK the old entry is removed at
	/// that index and the dialog's entry is put back into the same list. Returns true so the caller
	/// rebuilds the member rows.
	/// </summary>
	private bool EditSelectedMember()
	{
		if (lsvClasses.SelectedItems.Count > 0)
		{
			string className = lsvClasses.SelectedItems[0].Text;

			// Reads the first selected member row, so this needs a member selection. The edit
			// button is only enabled when exactly one member row is selected.
			MemberReplacementEntry replacement = (MemberReplacementEntry)lsvMembers.SelectedItems[0].Tag;

			int index = memberReplacements[className].IndexOf(replacement);

			using (frmMemberReplacement dialog = new frmMemberReplacement(false, replacement, className, memberReplacements))
			{
				if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					memberReplacements[className].RemoveAt(index);

					MemberReplacementEntry newReplacement = dialog.Replacement;

					if (index == memberReplacements[className].Count - 1)
						memberReplacements[className].Add(newReplacement);
					else
						memberReplacements[className].Insert(index, newReplacement);

					lsvClasses.SelectedItems[0].Tag = newReplacement;

					return true;
				}
			}
		}

		return false;
	}

	protected override void OnShown(System.EventArgs e)
	{
		base.OnShown(e);
		isShown = true;
	}

	protected override void OnResize(System.EventArgs e)
	{
		base.OnResize(e);

		if (isShown)
		{
			// Both sizers are checked before use, and only then are the columns of both lists
			// refit to the new width.
			if (classesColumnSizer != null && membersColumnSizer != null)
			{
				classesColumnSizer.ResizeColumns();
				membersColumnSizer.ResizeColumns();
			}

			Invalidate();
		}
	}

	protected override void OnLoad(System.EventArgs e)
	{
		base.OnLoad(e);

		if (classesColumnSizer != null && membersColumnSizer != null)
		{
			classesColumnSizer.ResizeColumns();
			membersColumnSizer.ResizeColumns();
		}
	}

	/// <summary>
	/// Layout is saved on every close, whether OK or Cancel was used.
	/// </summary>
	protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
	{
		base.OnFormClosing(e);

		FormLayoutSettings.SaveSettings(this);
	}
}
