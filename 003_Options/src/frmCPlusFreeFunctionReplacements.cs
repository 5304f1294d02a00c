/*
 * Lets the user maintain the free-function replacement rules in a list view, and commits them to
 * FreeFunctions only when OK is pressed. The constructor copies the shared rules into
 * moFreeFunctionReplacements and shows one row per rule. Add and Edit open
 * frmCPlusFreeFunctionReplacement, then update the working list and the rows together, and Delete
 * removes from both. Edit and Delete are enabled only while a row is selected, and Cancel closes
 * without writing anything back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmCPlusFreeFunctionReplacements : frmFormBase
{
	/// <summary>
	/// Stays false until the form has first been shown, so OnResize skips column fitting while the
	/// form is still being built and laid out.
	/// </summary>
	private bool bCompleted;

	private List<FreeFunctionReplacement> moFreeFunctionReplacements = new List<FreeFunctionReplacement>();

	private ListViewColumnResizer objListViewColumnResizer;

	private IContainer components;
	private Panel panel1;
	private ListView lsvFunctionReplacements;
	private ColumnHeader colFunctionToReplace;
	private ColumnHeader colMinimumArguments;
	private ColumnHeader colMaximumArguments;
	private ColumnHeader colReplacementType;
	private ColumnHeader colReplacementMember;
	private ColumnHeader colStaticMemberClass;
	private ColumnHeader colArgumentBecomingInstanceVariable;
	private Button cmdDeleteFunctionReplacement;
	private Button cmdEditFunctionReplacement;
	private Button cmdAddFunctionReplacement;
	private Button cmdCancel;
	private Button cmdOK;
	private ColumnHeader colFunctionNamespace;
	private Label label1;

	public frmCPlusFreeFunctionReplacements()
	{
		InitializeComponent();
		this.Text = "Library Free Function Replacements";
		objListViewColumnResizer = new ListViewColumnResizer(lsvFunctionReplacements, this);
		FormPlacement.Apply(this);
		// The field holds a copy of the list returned by FreeFunctions, so adds and removes here
		// reach the shared set only when OK is pressed.
		moFreeFunctionReplacements = new List<FreeFunctionReplacement>(FreeFunctions.oFreeFunctionReplacements);
		PopulateFunctionReplacementsList();
	}

	private void PopulateFunctionReplacementsList()
	{
		foreach (FreeFunctionReplacement objFFR in moFreeFunctionReplacements)
		{
			AddFunctionReplacementToUI(objFFR);
		}
		EnableFunctionReplacementEditingControls();
	}

	private void cmdAddFunctionReplacement_Click(object sender, System.EventArgs e)
	{
		// The add dialog is given the working list, which includes rules that have not been
		// committed yet.
		using (frmCPlusFreeFunctionReplacement objFSR = new frmCPlusFreeFunctionReplacement(moFreeFunctionReplacements))
		{
			if (objFSR.ShowDialog(this) == DialogResult.OK)
			{
				FreeFunctionReplacement obj = objFSR.Replacement;
				AddFunctionReplacementToUI(obj);
				// The working list and the rows are updated together, so each row's Tag stays a
				// member of moFreeFunctionReplacements.
				moFreeFunctionReplacements.Add(obj);
				EnableFunctionReplacementEditingControls();
			}
		}
	}

	/// <summary>
	/// Each row keeps its rule in its Tag, which edit and delete read back.
	/// </summary>
	private void AddFunctionReplacementToUI(FreeFunctionReplacement objFFR)
	{
		ListViewItem objListViewItem = new ListViewItem(objFFR.sFreeFunctionName);
		objListViewItem.SubItems.Add(objFFR.sFunctionNamespace);
		objListViewItem.SubItems.Add(objFFR.iFreeFunctionMinArguments.ToString());
		objListViewItem.SubItems.Add(objFFR.iFreeFunctionMaxArguments.ToString());
		// Builds the type column from two flags; for example, bIsInstanceMember false and
		// bIsMethod true give "Static method".
		string text = ((!objFFR.bIsInstanceMember) ? "Static " : "Instance ");
		text = ((!objFFR.bIsMethod) ? (text + "property") : (text + "method"));
		objListViewItem.SubItems.Add(text);
		objListViewItem.SubItems.Add(objFFR.sFunctionReplacement);
		// Only one of the last two columns carries data. Instance members show the number of the
		// argument that becomes the instance, static members show their class, and the other
		// column reads "Not applicable".
		if (objFFR.bIsInstanceMember)
		{
			objListViewItem.SubItems.Add("Not applicable");
			objListViewItem.SubItems.Add(objFFR.iVarBecomingInstanceArg.ToString());
		}
		else
		{
			objListViewItem.SubItems.Add(objFFR.sStaticMemberClass);
			objListViewItem.SubItems.Add("Not applicable");
		}
		objListViewItem.Tag = objFFR;
		lsvFunctionReplacements.Items.Add(objListViewItem);
	}

	private void cmdEditFunctionReplacement_Click(object sender, System.EventArgs e)
	{
		EditFunctionReplacementUI();
	}

	private void cmdDeleteFunctionReplacement_Click(object sender, System.EventArgs e)
	{
		if (lsvFunctionReplacements.SelectedItems.Count > 0)
		{
			// The rule is removed through the reference stored in the row's Tag, and then the row
			// itself is removed.
			moFreeFunctionReplacements.Remove((FreeFunctionReplacement)lsvFunctionReplacements.SelectedItems[0].Tag);
			lsvFunctionReplacements.SelectedItems[0].Remove();
			EnableFunctionReplacementEditingControls();
		}
	}

	private void EnableFunctionReplacementEditingControls()
	{
		// MultiSelect is off, so this is true whenever any row is selected.
		bool flag = lsvFunctionReplacements.SelectedItems.Count == 1;
		cmdEditFunctionReplacement.Enabled = flag;
		cmdDeleteFunctionReplacement.Enabled = flag;
	}

	private void EditFunctionReplacementUI()
	{
		if (lsvFunctionReplacements.SelectedItems.Count <= 0)
		{
			return;
		}
		FreeFunctionReplacement freeFunctionReplacement = (FreeFunctionReplacement)lsvFunctionReplacements.SelectedItems[0].Tag;
		using (frmCPlusFreeFunctionReplacement objFSR = new frmCPlusFreeFunctionReplacement(freeFunctionReplacement, moFreeFunctionReplacements))
		{
			if (objFSR.ShowDialog(this) == DialogResult.OK)
			{
				// On OK the old rule and its row are replaced by the dialog's result. The list
				// view sorts ascending by the first column, so the new row may appear in a
				// different position.
				moFreeFunctionReplacements.Remove(freeFunctionReplacement);
				lsvFunctionReplacements.SelectedItems[0].Remove();
				FreeFunctionReplacement oFreeFunctionReplacement = objFSR.Replacement;
				moFreeFunctionReplacements.Add(oFreeFunctionReplacement);
				AddFunctionReplacementToUI(oFreeFunctionReplacement);
			}
		}
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		// Only here do the working list's changes reach FreeFunctions.
		FreeFunctions.SetFreeFunctionReplacements(moFreeFunctionReplacements);
		base.DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		// cmdCancel's DialogResult is Cancel, and the uncommitted working list is dropped along
		// with the form.
		Close();
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Common.GetHelpTopic("free-function-replacements");
		// Setting Cancel stops the form's default help-button handling after the help topic call.
		e.Cancel = true;
	}

	private void lsvFunctionReplacements_DoubleClick(object sender, System.EventArgs e)
	{
		// Double-click edits only under the same condition that enables the Edit button, namely
		// one selected row.
		if (cmdEditFunctionReplacement.Enabled)
		{
			EditFunctionReplacementUI();
		}
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
		FormPlacement.Remember(this);
	}

	protected override void OnShown(System.EventArgs e)
	{
		base.OnShown(e);
		bCompleted = true;
	}

	protected override void OnResize(System.EventArgs e)
	{
		base.OnResize(e);
		// Resizes are ignored until OnShown sets bCompleted; OnLoad fits the columns once before
		// that.
		if (bCompleted)
		{
			if (objListViewColumnResizer != null)
			{
				objListViewColumnResizer.AdjustColumns();
			}
			Invalidate();
		}
	}

	protected override void OnLoad(System.EventArgs e)
	{
		base.OnLoad(e);
		if (objListViewColumnResizer != null)
		{
			objListViewColumnResizer.AdjustColumns();
		}
	}

	private void lsvFunctionReplacements_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		EnableFunctionReplacementEditingControls();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		cmdCancel = new Button();
		cmdOK = new Button();
		panel1 = new Panel();
		label1 = new Label();
		lsvFunctionReplacements = new ListView();
		colFunctionToReplace = new ColumnHeader();
		colFunctionNamespace = new ColumnHeader();
		colMinimumArguments = new ColumnHeader();
		colMaximumArguments = new ColumnHeader();
		colReplacementType = new ColumnHeader();
		colReplacementMember = new ColumnHeader();
		colStaticMemberClass = new ColumnHeader();
		colArgumentBecomingInstanceVariable = new ColumnHeader();
		cmdDeleteFunctionReplacement = new Button();
		cmdEditFunctionReplacement = new Button();
		cmdAddFunctionReplacement = new Button();
		panel1.SuspendLayout();
		SuspendLayout();
		// 
		// cmdCancel
		// 
		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new Point(766, 358);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new Size(90, 32);
		cmdCancel.TabIndex = 8;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		// 
		// cmdOK
		// 
		cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdOK.Location = new Point(671, 358);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new Size(90, 32);
		cmdOK.TabIndex = 7;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new EventHandler(cmdOK_Click);
		// 
		// panel1
		// 
		panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		panel1.BackColor = SystemColors.Window;
		panel1.BorderStyle = BorderStyle.FixedSingle;
		panel1.Controls.Add(label1);
		panel1.Controls.Add(lsvFunctionReplacements);
		panel1.Controls.Add(cmdDeleteFunctionReplacement);
		panel1.Controls.Add(cmdEditFunctionReplacement);
		panel1.Controls.Add(cmdAddFunctionReplacement);
		panel1.Location = new Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new Size(841, 332);
		panel1.TabIndex = 0;
		// 
		// label1
		// 
		label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		label1.Location = new Point(313, 296);
		label1.Name = "label1";
		label1.Size = new Size(513, 20);
		label1.TabIndex = 9;
		label1.Text = "A free function doesn't belong to a class or struct.";
		// 
		// lsvFunctionReplacements
		// 
		lsvFunctionReplacements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		lsvFunctionReplacements.Columns.AddRange(new ColumnHeader[] { colFunctionToReplace, colFunctionNamespace, colMinimumArguments, colMaximumArguments, colReplacementType, colReplacementMember, colStaticMemberClass, colArgumentBecomingInstanceVariable });
		lsvFunctionReplacements.FullRowSelect = true;
		lsvFunctionReplacements.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		lsvFunctionReplacements.HideSelection = false;
		lsvFunctionReplacements.Location = new Point(12, 12);
		lsvFunctionReplacements.MultiSelect = false;
		lsvFunctionReplacements.Name = "lsvFunctionReplacements";
		lsvFunctionReplacements.Size = new Size(814, 268);
		lsvFunctionReplacements.Sorting = SortOrder.Ascending;
		lsvFunctionReplacements.TabIndex = 5;
		lsvFunctionReplacements.UseCompatibleStateImageBehavior = false;
		lsvFunctionReplacements.View = View.Details;
		lsvFunctionReplacements.SelectedIndexChanged += new EventHandler(lsvFunctionReplacements_SelectedIndexChanged);
		lsvFunctionReplacements.DoubleClick += new EventHandler(lsvFunctionReplacements_DoubleClick);
		// 
		// colFunctionToReplace
		// 
		colFunctionToReplace.Text = "Function to Replace";
		colFunctionToReplace.Width = 150;
		// 
		// colFunctionNamespace
		// 
		colFunctionNamespace.Text = "Function Namespace";
		colFunctionNamespace.Width = 150;
		// 
		// colMinimumArguments
		// 
		colMinimumArguments.Text = "Minimum Arguments";
		colMinimumArguments.Width = 140;
		// 
		// colMaximumArguments
		// 
		colMaximumArguments.Text = "Maximum Arguments";
		colMaximumArguments.Width = 140;
		// 
		// colReplacementType
		// 
		colReplacementType.Text = "Replacement Type";
		colReplacementType.Width = 135;
		// 
		// colReplacementMember
		// 
		colReplacementMember.Text = "Replacement Member";
		colReplacementMember.Width = 150;
		// 
		// colStaticMemberClass
		// 
		colStaticMemberClass.Text = "Static Member Class";
		colStaticMemberClass.Width = 170;
		// 
		// colArgumentBecomingInstanceVariable
		// 
		colArgumentBecomingInstanceVariable.Text = "Argument Becoming Instance Variable";
		colArgumentBecomingInstanceVariable.Width = 250;
		// 
		// cmdDeleteFunctionReplacement
		// 
		cmdDeleteFunctionReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdDeleteFunctionReplacement.Location = new Point(200, 288);
		cmdDeleteFunctionReplacement.Name = "cmdDeleteFunctionReplacement";
		cmdDeleteFunctionReplacement.Size = new Size(90, 32);
		cmdDeleteFunctionReplacement.TabIndex = 8;
		cmdDeleteFunctionReplacement.Text = "&Delete";
		cmdDeleteFunctionReplacement.UseVisualStyleBackColor = true;
		cmdDeleteFunctionReplacement.Click += new EventHandler(cmdDeleteFunctionReplacement_Click);
		// 
		// cmdEditFunctionReplacement
		// 
		cmdEditFunctionReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdEditFunctionReplacement.Location = new Point(106, 288);
		cmdEditFunctionReplacement.Name = "cmdEditFunctionReplacement";
		cmdEditFunctionReplacement.Size = new Size(90, 32);
		cmdEditFunctionReplacement.TabIndex = 7;
		cmdEditFunctionReplacement.Text = "&Edit...";
		cmdEditFunctionReplacement.UseVisualStyleBackColor = true;
		cmdEditFunctionReplacement.Click += new EventHandler(cmdEditFunctionReplacement_Click);
		// 
		// cmdAddFunctionReplacement
		// 
		cmdAddFunctionReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdAddFunctionReplacement.Location = new Point(12, 288);
		cmdAddFunctionReplacement.Name = "cmdAddFunctionReplacement";
		cmdAddFunctionReplacement.Size = new Size(90, 32);
		cmdAddFunctionReplacement.TabIndex = 6;
		cmdAddFunctionReplacement.Text = "&Add...";
		cmdAddFunctionReplacement.UseVisualStyleBackColor = true;
		cmdAddFunctionReplacement.Click += new EventHandler(cmdAddFunctionReplacement_Click);
		// 
		// frmCPlusFreeFunctionReplacements
		// 
		AcceptButton = cmdOK;
		AutoScaleDimensions = new SizeF(120f, 120f);
		AutoScaleMode = AutoScaleMode.Dpi;
		BackColor = SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new Size(870, 404);
		Controls.Add(panel1);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new Size(800, 300);
		Name = "frmCPlusFreeFunctionReplacements";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
