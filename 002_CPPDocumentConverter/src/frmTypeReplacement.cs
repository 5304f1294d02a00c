/*
 * Edits one type-name replacement rule. The constructor loads a starting original name and an
 * optional replacement. On OK, both are trimmed, normalized and checked, and only if every check
 * passes are they published through OriginalType and ReplacementType with DialogResult.OK. The
 * caller's existingTypes dictionary is only read, to reject an original name already used by
 * another entry. The checkbox drives UpdateReplacementControls, which clears the replacement box
 * when it is unchecked. Each failed check shows a message, focuses the offending box and leaves
 * the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// This form allows the user to specify his own type name replacements.
/// </summary>
internal partial class frmTypeReplacement : DorbevoCopyrightForm {

/// <summary>
/// Keeps the name the dialog opened with, so re-saving an edited entry under its own name is not
/// reported as a duplicate.
/// </summary>
private readonly string originalTypeOnEntry = "";
/// <summary>
/// Stays empty unless cmdOK_Click passes every check, so a cancelled dialog exposes empty strings.
/// </summary>
private string originalType = "";
private string replacementType = "";
private readonly Dictionary<string, string> existingTypes;
public frmTypeReplacement(string originalTypeName, string replacementTypeName, Dictionary<string, string> existingTypeNames) {
	InitializeComponent();
	this.originalTypeOnEntry = originalTypeName;
	this.existingTypes = existingTypeNames;
	txtOriginalType.Text = originalTypeName;
	// position cursor at first character
	txtOriginalType.SelectionStart = 0;
	// fill in caller's original replacement
	if (replacementTypeName.Length > 0) {
		chkReplaceTypeName.Checked = true;
		txtReplacementType.Text = replacementTypeName;
	} else {
		chkReplaceTypeName.Checked = false;
	}
	// Needed because setting Checked to false when it is already false raises no CheckedChanged,
	// and the replacement box would otherwise keep its designer state.
	UpdateReplacementControls();
}
public string OriginalType {
	get {
		return originalType;
	}
}
public string ReplacementType {
	get {
		return replacementType;
	}
}
private void cmdCancel_Click(object sender, EventArgs e) {
	Close();
}
private void cmdOK_Click(object sender, EventArgs e) {
	// validation 

	string original = txtOriginalType.Text.Trim();
	// Empty when the checkbox is off, because UpdateReplacementControls clears the box.
	string replacement = txtReplacementType.Text.Trim();

	if (original.Length == 0) {
		MsgBox.ShowInformation(this, "Enter an original fully qualified type name.");
		txtOriginalType.Focus();
		return;
	}
	if (chkReplaceTypeName.Checked && replacement.Length == 0) {
		MsgBox.ShowInformation(this, "Enter a replacement type name.");
		txtReplacementType.Focus();
		return;
	}

	// Runs before the duplicate lookup, so the check and the returned values use the names as
	// TypeReplacer.NormalizeTypeNames leaves them. Example: with existing keys "Foo" and "Bar",
	// editing "Foo" and keeping "Foo" passes, but renaming it to "Bar" is rejected.
	TypeReplacer.NormalizeTypeNames(ref original, ref replacement);

	// check for dups
	if (existingTypes.ContainsKey(original) && original != this.originalTypeOnEntry) {
		// the original typename already exists in another row 
		//  or we are not in editing mode and the name already exists in the table
		MsgBox.ShowInformation(this, "You have already entered a type with this name.");
		txtOriginalType.Focus();
		return;
	}

	// validate generic syntax
	if (App.SourceIsVB && original.IndexOf('<') > -1) {
		MsgBox.ShowInformation(this, "Specify the original type with a VB-format generic.");
		txtOriginalType.Focus();
		return;
	}
	// The bracket of the other generic style is rejected: for a non-VB source "List(Of ?)" fails
	// while "List<?>" passes, and the VB branch above rejects '<' the same way.
	if (!App.SourceIsVB && original.IndexOf('(') > -1) {
		MsgBox.ShowInformation(this, "Specify the original type with a " + App.SourceLanguage + "-format generic.");
		txtOriginalType.Focus();
		return;
	}
	// DestinationIsVB plays the same role for the replacement type, so the two sides can use different
	// generic styles.
	if (App.DestinationIsVB && replacement.IndexOf('<') > -1) {
		MsgBox.ShowInformation(this, "Specify the replacement type with a VB-format generic.");
		txtReplacementType.Focus();
		return;
	}
	if (!App.DestinationIsVB && replacement.IndexOf('(') > -1) {
		MsgBox.ShowInformation(this, "Specify the replacement type with a " + App.TargetLanguage + "-format generic.");
		txtReplacementType.Focus();
		return;
	}

	// validate wildcard syntax
	int originalWildcardPos = original.IndexOf('?');
	if (originalWildcardPos > -1) {
		// Spaces around the wildcard are collapsed before validation, e.g. C# "List< ? >" becomes
		// "List<? >" and then "List<?>".
		original = original.Replace("? ,", "?,");
		if (App.SourceIsVB) {
			// For VB a space after Of is added and one before the parenthesis removed, e.g. "List
			// (Of?)" becomes "List (Of ?)" and then "List(Of ?)".
			original = original.Replace("(Of?", "(Of ?");
			original = original.Replace(" (Of ?", "(Of ?");
			original = original.Replace("? )", "?)");
			original = original.Replace("?) ", "?)");
		} else {
			original = original.Replace("< ?", "<?");
			original = original.Replace(" <?", "<?");
			original = original.Replace("? >", "?>");
			original = original.Replace("?> ", "?>");
		}
		// Recomputed because the replacements above can shift the first '?'.
		originalWildcardPos = original.IndexOf('?');
		if (TypeReplacer.IsInvalidWildcard(original, originalWildcardPos)) {
			MsgBox.ShowInformation(this, "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
			txtOriginalType.Focus();
			return;
		}
		// A replacement with no '?' skips these checks and is accepted against a wildcard
		// original.
		int replacementWildcardPos = replacement.IndexOf('?');
		if (replacementWildcardPos > -1) {
			replacement = replacement.Replace("? ,", "?,");
			if (App.DestinationIsVB) {
				replacement = replacement.Replace("(Of?", "(Of ?");
				replacement = replacement.Replace(" (Of ?", "(Of ?");
				replacement = replacement.Replace("? )", "?)");
				replacement = replacement.Replace("?) ", "?)");
			} else {
				replacement = replacement.Replace("< ?", "<?");
				replacement = replacement.Replace(" <?", "<?");
				replacement = replacement.Replace("? >", "?>");
				replacement = replacement.Replace("?> ", "?>");
			}
			replacementWildcardPos = replacement.IndexOf('?');
			if (TypeReplacer.IsInvalidWildcard(replacement, replacementWildcardPos)) {
				MsgBox.ShowInformation(this, "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
				txtReplacementType.Focus();
				return;
			}
			string originalBase;
			string originalRemainder;
			string[] originalTypeArgs;
			TypeReplacer.ParseGenericType(original, out originalBase, out originalRemainder, out originalTypeArgs);
			string replacementBase;
			string replacementRemainder;
			string[] replacementTypeArgs;
			TypeReplacer.ParseGenericType(replacement, out replacementBase, out replacementRemainder, out replacementTypeArgs);
			// validating wildcard type positions in generic type parameters
			if (replacementTypeArgs != null && originalTypeArgs != null) {
				// Each replacement wildcard must match a wildcard at the same index in the
				// original; "Dictionary<?, int>" to "Map<int, ?>" fails at index 1, where the
				// original has "int".
				for (int argIndex = 0; argIndex < replacementTypeArgs.Length; argIndex++) {
					if (replacementTypeArgs[argIndex].Trim() == "?") {
						if (! (argIndex < originalTypeArgs.Length && originalTypeArgs[argIndex].Trim() == "?")) {
							MsgBox.ShowInformation(this, "The wildcard character '?' can only be used in the replacement generic type specifier in the same position as an original generic type specifier wildcard.");
							txtReplacementType.Focus();
							return;
						}
					}
				}
			}
		}
	} else if (replacement.IndexOf('?') > -1) {
		// Reached only when the original has no '?', so a wildcard in the replacement has nothing
		// to match.
		MsgBox.ShowInformation(this, "The wildcard character '?' can only be used in the replacement type if it is specified in the original type.");
		txtReplacementType.Focus();
		return;
	}

	originalType = original;
	replacementType = replacement;
	// cmdOK has no designer DialogResult, so OK is reported only from here, after validation.
	DialogResult = DialogResult.OK;

	Close();
}
private void chkReplaceTypeName_CheckedChanged(object sender, EventArgs e) {
	UpdateReplacementControls();
}
private void UpdateReplacementControls() {
	// Unchecking also empties the text, so OK then returns an empty ReplacementType.
	lblReplacementType.Enabled = chkReplaceTypeName.Checked;
	if (chkReplaceTypeName.Checked) {
		txtReplacementType.Enabled = true;
	} else {
		txtReplacementType.Enabled = false;
		txtReplacementType.Text = "";
	}
}
protected override void Dispose(bool disposing) {
	if (disposing) {
		if (components != null) {
			components.Dispose();
		}
	}
	base.Dispose(disposing);
}
private System.ComponentModel.Container components = null;
private Button cmdCancel;
private Button cmdOK;
private Panel panel1;
private TextBox txtReplacementType;
private Label lblReplacementType;
private CheckBox chkReplaceTypeName;
private TextBox txtOriginalType;
private Label lblOriginalType;
private Label label2;
private Label label1;
private void InitializeComponent() {
	this.cmdCancel = new Button();
	this.cmdOK = new Button();
	this.panel1 = new Panel();
	this.label2 = new Label();
	this.label1 = new Label();
	this.txtReplacementType = new TextBox();
	this.lblReplacementType = new Label();
	this.chkReplaceTypeName = new CheckBox();
	this.txtOriginalType = new TextBox();
	this.lblOriginalType = new Label();
	this.panel1.SuspendLayout();
	this.SuspendLayout();
	//
	//cmdCancel
	//
	this.cmdCancel.DialogResult = DialogResult.Cancel;
	this.cmdCancel.Location = new System.Drawing.Point(357, 253);
	this.cmdCancel.Name = "cmdCancel";
	this.cmdCancel.Size = new System.Drawing.Size(100, 32);
	this.cmdCancel.TabIndex = 6;
	this.cmdCancel.Text = "Cancel";
	this.cmdCancel.UseVisualStyleBackColor = true;
	this.cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
	//
	//cmdOK
	//
	this.cmdOK.Location = new System.Drawing.Point(252, 253);
	this.cmdOK.Name = "cmdOK";
	this.cmdOK.Size = new System.Drawing.Size(100, 32);
	this.cmdOK.TabIndex = 5;
	this.cmdOK.Text = "OK";
	this.cmdOK.UseVisualStyleBackColor = true;
	this.cmdOK.Click += new System.EventHandler(cmdOK_Click);
	//
	//panel1
	//
	this.panel1.BackColor = System.Drawing.SystemColors.Window;
	this.panel1.BorderStyle = BorderStyle.FixedSingle;
	this.panel1.Controls.Add(this.label2);
	this.panel1.Controls.Add(this.label1);
	this.panel1.Controls.Add(this.txtReplacementType);
	this.panel1.Controls.Add(this.lblReplacementType);
	this.panel1.Controls.Add(this.chkReplaceTypeName);
	this.panel1.Controls.Add(this.txtOriginalType);
	this.panel1.Controls.Add(this.lblOriginalType);
	this.panel1.Location = new System.Drawing.Point(15, 15);
	this.panel1.Name = "panel1";
	this.panel1.Size = new System.Drawing.Size(442, 227);
	this.panel1.TabIndex = 0;
	//
	//label2
	//
	this.label2.Location = new System.Drawing.Point(12, 195);
	this.label2.Name = "label2";
	this.label2.Size = new System.Drawing.Size(258, 20);
	this.label2.TabIndex = 11;
	this.label2.Text = "e.g., Foo<?>";
	//
	//label1
	//
	this.label1.Location = new System.Drawing.Point(12, 170);
	this.label1.Name = "label1";
	this.label1.Size = new System.Drawing.Size(423, 20);
	this.label1.TabIndex = 10;
	this.label1.Text = "Note: For generic types, use \"?\" to mean \"any type\"";
	//
	//txtReplacementType
	//
	this.txtReplacementType.Location = new System.Drawing.Point(12, 131);
	this.txtReplacementType.Name = "txtReplacementType";
	this.txtReplacementType.Size = new System.Drawing.Size(416, 27);
	this.txtReplacementType.TabIndex = 9;
	//
	//lblReplacementType
	//
	this.lblReplacementType.Location = new System.Drawing.Point(12, 106);
	this.lblReplacementType.Name = "lblReplacementType";
	this.lblReplacementType.Size = new System.Drawing.Size(273, 20);
	this.lblReplacementType.TabIndex = 8;
	this.lblReplacementType.Text = "Replacement type";
	//
	//chkReplaceTypeName
	//
	this.chkReplaceTypeName.Location = new System.Drawing.Point(12, 75);
	this.chkReplaceTypeName.Name = "chkReplaceTypeName";
	this.chkReplaceTypeName.Size = new System.Drawing.Size(338, 24);
	this.chkReplaceTypeName.TabIndex = 2;
	this.chkReplaceTypeName.Text = "Replace references to this type";
	this.chkReplaceTypeName.UseVisualStyleBackColor = true;
	this.chkReplaceTypeName.CheckedChanged += new System.EventHandler(this.chkReplaceTypeName_CheckedChanged);
	//
	//txtOriginalType
	//
	this.txtOriginalType.Location = new System.Drawing.Point(12, 37);
	this.txtOriginalType.Name = "txtOriginalType";
	this.txtOriginalType.Size = new System.Drawing.Size(416, 27);
	this.txtOriginalType.TabIndex = 1;
	//
	//lblOriginalType
	//
	this.lblOriginalType.Location = new System.Drawing.Point(12, 12);
	this.lblOriginalType.Name = "lblOriginalType";
	this.lblOriginalType.Size = new System.Drawing.Size(351, 20);
	this.lblOriginalType.TabIndex = 0;
	this.lblOriginalType.Text = "Fully qualified original type";
	//
	//frmTypeReplacement
	//
	this.AcceptButton = this.cmdOK;
	this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
	this.AutoScaleMode = AutoScaleMode.Dpi;
	this.CancelButton = this.cmdCancel;
	this.ClientSize = new System.Drawing.Size(472, 298);
	this.Controls.Add(this.panel1);
	this.Controls.Add(this.cmdOK);
	this.Controls.Add(this.cmdCancel);
	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	this.MaximizeBox = false;
	this.MinimizeBox = false;
	this.Name = "frmTypeReplacement";
	this.ShowInTaskbar = false;
	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	this.Text = "Specify Type";
	this.panel1.ResumeLayout(false);
	this.panel1.PerformLayout();
	this.ResumeLayout(false);
}
}
