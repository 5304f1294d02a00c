/*
 * Dialog for adding or editing one custom find-and-replace item. The constructor shows the given
 * item in the controls and also keeps it as the result. OK builds a new item from the controls and
 * replaces the stored one, while Cancel leaves the caller's original item in the property. When
 * Regex is checked, the pattern is test-run before it is accepted, and the whole-word and
 * string-literal options are disabled.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;


partial class frmCustomStringReplacementItem : BaseForm {
	private Options.CustomStringReplacementItem _CustomStringReplacementItem;

	#region Constructor

	public frmCustomStringReplacementItem(Options.CustomStringReplacementItem CustomStringReplacementItem) {

		InitializeComponent();

		// An empty Find string selects the "Add" title. Find must not be null, because Length is
		// read directly.
		if (CustomStringReplacementItem.Find.Length > 0) {
			Text = "Edit String Replacement Item";
		} else {
			Text = "Add String Replacement Item";
		}

		_CustomStringReplacementItem = CustomStringReplacementItem;
		txtFind.Text = CustomStringReplacementItem.Find;
		txtFind.SelectionStart = 0;

		txtReplacement.Text = CustomStringReplacementItem.Replacement;
		optPostConversion.Checked = CustomStringReplacementItem.PostConversion;
		// The two radio buttons are set as complements, so exactly one of them is checked.
		optPreConversion.Checked = !CustomStringReplacementItem.PostConversion;

		chkActive.Checked = CustomStringReplacementItem.Active;
		chkMatchWithinStringLiterals.Checked = CustomStringReplacementItem.MatchWithinStringLiterals;
		chkMatchWithinComments.Checked = CustomStringReplacementItem.MatchWithinComments;
		chkMatchWholeWord.Checked = CustomStringReplacementItem.MatchWholeWord;
		chkMatchCase.Checked = CustomStringReplacementItem.MatchCase;
		// This is set last. Changing it from the designer's false to true raises
		// chkRegex_CheckedChanged, which disables the two options that do not apply to regex items
		// as soon as the dialog opens.
		chkRegex.Checked = CustomStringReplacementItem.Regex;
	}

	#endregion

	#region Properties

	public Options.CustomStringReplacementItem CustomStringReplacementItem {
		get { return _CustomStringReplacementItem; }
	}

	#endregion

	#region Control Events

	#region OK Button

	private void cmdOK_Click(object sender, EventArgs e) {
		// Only the emptiness check uses trimmed text. The item keeps Find and Replacement exactly
		// as typed, surrounding whitespace included.
		if (txtFind.Text.Trim().Length == 0) {
			DialogHelper.ShowError(this, "Enter the expression to find.");
			txtFind.Focus();
			return;
		}
		if (chkRegex.Checked) {
			// test the regex pattern to ensure it is valid
			string novPattern = txtFind.Text;
			string novReplacementPattern = txtReplacement.Text;
			bool matchCase = chkMatchCase.Checked;
			try {
				// Running a replace on a fixed short string forces the pattern to be parsed with
				// the chosen case option. A malformed pattern, such as an unclosed "(", throws
				// here and keeps the dialog open.
				Regex.Replace("abc", novPattern, novReplacementPattern, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
			} catch {
				DialogHelper.ShowError("The regex for this find & replace caused an exception when tested.");
				return;
			}
		}

		// Disabled check boxes still pass their Checked values, so whole-word and string-literal
		// settings survive a switch to regex and back.
		_CustomStringReplacementItem = new Options.CustomStringReplacementItem(txtFind.Text, txtReplacement.Text, chkActive.Checked, optPostConversion.Checked, chkMatchCase.Checked, chkMatchWholeWord.Checked, chkMatchWithinComments.Checked, chkMatchWithinStringLiterals.Checked, chkRegex.Checked);

		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	#endregion

	#region Cancel Button

	private void cmdCancel_Click(object sender, EventArgs e) {
		Close();
	}

	#endregion

	#region Regex CheckedChanged

	private void chkRegex_CheckedChanged(object sender, EventArgs e) {
		// Only Enabled is changed; the boxes keep their checked states.
		chkMatchWholeWord.Enabled = !chkRegex.Checked;
		chkMatchWithinStringLiterals.Enabled = !chkRegex.Checked;
	}

	#endregion

	#endregion
}
