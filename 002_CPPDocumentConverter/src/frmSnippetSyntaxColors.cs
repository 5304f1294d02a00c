/*
 * Lets the user choose the color for each of five kinds of snippet syntax: keywords, types,
 * comments, string literals and preprocessor terms. Each kind can be Default, None or Other, where
 * Other takes a named color from a drop-down list. The constructor fills the lists, reads each
 * stored color from Globals and checks the matching radio button. While the dialog is open, radio
 * and list events only change the enabled state of the list and the color of a preview label.
 * Settings are written through Globals only in cmdOK_Click, so Cancel leaves them unchanged.
 */
using System;
using System.Drawing;
using System.Linq;

internal class frmSnippetSyntaxColors : System.Windows.Forms.Form
{
	public frmSnippetSyntaxColors()
	{
		this.InitializeComponent();

		this.Text = "Snippet Syntax Coloring";

		// The query keeps the public properties of Color whose type is Color, which are its static
		// named colors such as Red. It reads each with GetValue(null, null), the form used for a
		// static property.
		Type type = typeof(System.Drawing.Color);
		foreach (System.Drawing.Color color in from info in type.GetProperties() where info.PropertyType == type select (System.Drawing.Color)info.GetValue(null, null))
		{
			// Transparent is matched by name and left out of every list. The same filtered colors
			// go into the five category lists in the same order.
			if (color.Name != "Transparent")
			{
				cboKeywordColor.Items.Add(color);
				cboTypeColor.Items.Add(color);
				cboCommentColor.Items.Add(color);
				cboStringLiteralColor.Items.Add(color);
				cboPreprocessorColor.Items.Add(color);
			}
		}

		// select the current settings:

		Color keywordColor = Globals.GetSnippetColor(SnippetColorItem.KeywordItems);
		// Default is tested first, so a stored color equal to the default shows as Default even if
		// it was saved through Other.
		if (keywordColor == Globals.GetDefaultSnippetColor(SnippetColorItem.KeywordItems))
		{
			this.optKeywordsDefault.Checked = true;
			this.cboKeywordColor.Enabled = false;
		}
		else if (keywordColor.Name == new Color().Name)
		{
			// This branch is reached when the stored color has the same Name as a new, empty
			// Color, which is the value the OK handler stores for None.
			this.optKeywordsNoColor.Checked = true;
			this.cboKeywordColor.Enabled = false;
		}
		else
		{
			// Setting Checked here fires the CheckedChanged handler wired in InitializeComponent.
			// That handler selects the default color in the list, so the next line must come after
			// it to put the stored color back.
			this.optKeywordsOther.Checked = true;
			// SelectedItem matches list entries with Equals, so only a stored color equal to one
			// of the listed named colors gets selected.
			this.cboKeywordColor.SelectedItem = keywordColor;
		}

		// The caption shows the default color's name. For example, a default of Blue gives
		// "Default (Blue)".
		this.optKeywordsDefault.Text = @"Default (" + Globals.GetDefaultSnippetColor(SnippetColorItem.KeywordItems).Name + @")";
		// The preview takes the stored color whichever branch ran. For None, that is the empty
		// color.
		this.lblKeywordExample.ForeColor = keywordColor;

		// Types follow the same three-way choice as keywords, checked in the same order.
		Color typeColor = Globals.GetSnippetColor(SnippetColorItem.TypeItems);
		if (typeColor == Globals.GetDefaultSnippetColor(SnippetColorItem.TypeItems))
		{
			this.optTypesDefault.Checked = true;
			this.cboTypeColor.Enabled = false;
		}
		else if (typeColor.Name == new Color().Name)
		{
			this.optTypesNoColor.Checked = true;
			this.cboTypeColor.Enabled = false;
		}
		else
		{
			// As for keywords, Checked is set before SelectedItem so the handler's reset to the
			// default color is then overwritten.
			this.optTypesOther.Checked = true;
			this.cboTypeColor.SelectedItem = typeColor;
		}

		this.optTypesDefault.Text = @"Default (" + Globals.GetDefaultSnippetColor(SnippetColorItem.TypeItems).Name + @")";
		this.lblTypeExample.ForeColor = typeColor;

		// Comments use the same pattern: Default if equal to the default, None if the name matches
		// an empty Color, otherwise Other.
		Color commentColor = Globals.GetSnippetColor(SnippetColorItem.CommentItems);
		if (commentColor == Globals.GetDefaultSnippetColor(SnippetColorItem.CommentItems))
		{
			this.optCommentsDefault.Checked = true;
			this.cboCommentColor.Enabled = false;
		}
		else if (commentColor.Name == new Color().Name)
		{
			this.optCommentsNoColor.Checked = true;
			this.cboCommentColor.Enabled = false;
		}
		else
		{
			this.optCommentsOther.Checked = true;
			this.cboCommentColor.SelectedItem = commentColor;
		}

		this.optCommentsDefault.Text = @"Default (" + Globals.GetDefaultSnippetColor(SnippetColorItem.CommentItems).Name + @")";
		this.lblCommentExample.ForeColor = commentColor;

		// String literals use the same pattern and the same ordering between Checked and
		// SelectedItem.
		Color stringLiteralColor = Globals.GetSnippetColor(SnippetColorItem.StringLiteralItems);
		if (stringLiteralColor == Globals.GetDefaultSnippetColor(SnippetColorItem.StringLiteralItems))
		{
			this.optStringLiteralsDefault.Checked = true;
			this.cboStringLiteralColor.Enabled = false;
		}
		else if (stringLiteralColor.Name == new Color().Name)
		{
			this.optStringLiteralsNoColor.Checked = true;
			this.cboStringLiteralColor.Enabled = false;
		}
		else
		{
			this.optStringLiteralsOther.Checked = true;
			this.cboStringLiteralColor.SelectedItem = stringLiteralColor;
		}

		this.optStringLiteralsDefault.Text = @"Default (" + Globals.GetDefaultSnippetColor(SnippetColorItem.StringLiteralItems).Name + @")";
		this.lblStringLiteralExample.ForeColor = stringLiteralColor;

		// Preprocessor terms read and write the PreprocessorTermItems setting.
		Color preprocessorColor = Globals.GetSnippetColor(SnippetColorItem.PreprocessorTermItems);
		if (preprocessorColor == Globals.GetDefaultSnippetColor(SnippetColorItem.PreprocessorTermItems))
		{
			this.optPreprocessorDefault.Checked = true;
			this.cboPreprocessorColor.Enabled = false;
		}
		else if (preprocessorColor.Name == new Color().Name)
		{
			this.optPreprocessorNoColor.Checked = true;
			this.cboPreprocessorColor.Enabled = false;
		}
		else
		{
			this.optPreprocessorOther.Checked = true;
			this.cboPreprocessorColor.SelectedItem = preprocessorColor;
		}

		this.optPreprocessorDefault.Text = @"Default (" + Globals.GetDefaultSnippetColor(SnippetColorItem.PreprocessorTermItems).Name + @")";
		this.lblPreprocessorExample.ForeColor = preprocessorColor;

		// hide the include files and module names tab:
		this.tabSyntaxColoring.TabPages.Remove(this.tabIncludeFilesAndModuleNames);
	}

	/// <summary>
	/// Only closes the form. cmdCancel is set as the dialog's Cancel button, so the result seen by
	/// the caller is Cancel and no setting is written.
	/// </summary>
	private void cmdCancel_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// Writes one setting for each category, based on which of its three radio buttons is checked.
	/// If none of the three is checked, that category's setting is left as it was.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e)
	{
		if (this.optKeywordsDefault.Checked)
		{
			// Default is stored through SetDefaultSnippetColor rather than by passing the default
			// color's value to SetSnippetColor.
			Globals.SetDefaultSnippetColor(SnippetColorItem.KeywordItems);
		}
		else if (this.optKeywordsNoColor.Checked)
		{
			// None is stored as a new, empty Color, the same value the constructor recognises by
			// name when the dialog is next opened.
			Globals.SetSnippetColor(SnippetColorItem.KeywordItems, new System.Drawing.Color());
		}
		else if (this.optKeywordsOther.Checked)
		{
			// Other stores the color currently selected in the list. The list holds Color values,
			// so the selected item is cast back to Color.
			Globals.SetSnippetColor(SnippetColorItem.KeywordItems, (System.Drawing.Color)this.cboKeywordColor.SelectedItem);
		}

		if (this.optTypesDefault.Checked)
		{
			Globals.SetDefaultSnippetColor(SnippetColorItem.TypeItems);
		}
		else if (this.optTypesNoColor.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.TypeItems, new System.Drawing.Color());
		}
		else if (this.optTypesOther.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.TypeItems, (System.Drawing.Color)this.cboTypeColor.SelectedItem);
		}

		if (this.optCommentsDefault.Checked)
		{
			Globals.SetDefaultSnippetColor(SnippetColorItem.CommentItems);
		}
		else if (this.optCommentsNoColor.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.CommentItems, new System.Drawing.Color());
		}
		else if (this.optCommentsOther.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.CommentItems, (System.Drawing.Color)this.cboCommentColor.SelectedItem);
		}

		if (this.optStringLiteralsDefault.Checked)
		{
			Globals.SetDefaultSnippetColor(SnippetColorItem.StringLiteralItems);
		}
		else if (this.optStringLiteralsNoColor.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.StringLiteralItems, new System.Drawing.Color());
		}
		else if (this.optStringLiteralsOther.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.StringLiteralItems, (System.Drawing.Color)this.cboStringLiteralColor.SelectedItem);
		}

		if (this.optPreprocessorDefault.Checked)
		{
			Globals.SetDefaultSnippetColor(SnippetColorItem.PreprocessorTermItems);
		}
		else if (this.optPreprocessorNoColor.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.PreprocessorTermItems, new System.Drawing.Color());
		}
		else if (this.optPreprocessorOther.Checked)
		{
			Globals.SetSnippetColor(SnippetColorItem.PreprocessorTermItems, (System.Drawing.Color)this.cboPreprocessorColor.SelectedItem);
		}

		// cmdOK has no DialogResult of its own in the designer code, so OK is set here before
		// closing to tell the caller the settings were saved.
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	/// <summary>
	/// All three keyword radio buttons share one helper. CheckedChanged fires for the button being
	/// cleared as well as the one being checked, so the helper can run twice per switch. It reads
	/// only the current state, so both runs end the same way.
	/// </summary>
	private void optKeywordsDefault_CheckedChanged(object sender, EventArgs e)
	{
		this.keywordsOptionChanged();
	}

	private void optKeywordsNoColor_CheckedChanged(object sender, EventArgs e)
	{
		this.keywordsOptionChanged();
	}

	private void optKeywordsOther_CheckedChanged(object sender, EventArgs e)
	{
		this.keywordsOptionChanged();
	}

	/// <summary>
	/// Keeps the preview in step with the list whenever its selection changes.
	/// </summary>
	private void cboKeywordColor_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.lblKeywordExample.ForeColor = (System.Drawing.Color)this.cboKeywordColor.SelectedItem;
	}

	/// <summary>
	/// The list is enabled only while Other is checked. Switching to Other resets the list to the
	/// default color rather than the stored one.
	/// </summary>
	private void keywordsOptionChanged()
	{
		this.cboKeywordColor.Enabled = this.optKeywordsOther.Checked;

		if (this.optKeywordsOther.Checked)
		{
			this.cboKeywordColor.SelectedItem = Globals.GetDefaultSnippetColor(SnippetColorItem.KeywordItems);
			// The preview is also set directly, because selecting an item that is already selected
			// does not raise SelectedIndexChanged.
			this.lblKeywordExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.KeywordItems);
		}
		else if (this.optKeywordsDefault.Checked)
		{
			this.lblKeywordExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.KeywordItems);
		}
		else if (this.optKeywordsNoColor.Checked)
		{
			// None previews as the empty color, the same value cmdOK_Click stores.
			this.lblKeywordExample.ForeColor = new System.Drawing.Color();
		}
	}

	/// <summary>
	/// The type radio buttons also funnel into one helper with the same rules as keywords.
	/// </summary>
	private void optTypesDefault_CheckedChanged(object sender, EventArgs e)
	{
		this.typesOptionChanged();
	}

	private void optTypesNoColor_CheckedChanged(object sender, EventArgs e)
	{
		this.typesOptionChanged();
	}

	private void optTypesOther_CheckedChanged(object sender, EventArgs e)
	{
		this.typesOptionChanged();
	}

	private void cboTypeColor_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.lblTypeExample.ForeColor = (System.Drawing.Color)this.cboTypeColor.SelectedItem;
	}

	/// <summary>
	/// Enables the type list only for Other and resets it to the default type color when Other is
	/// chosen.
	/// </summary>
	private void typesOptionChanged()
	{
		this.cboTypeColor.Enabled = this.optTypesOther.Checked;

		if (this.optTypesOther.Checked)
		{
			this.cboTypeColor.SelectedItem = Globals.GetDefaultSnippetColor(SnippetColorItem.TypeItems);
			this.lblTypeExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.TypeItems);
		}
		else if (this.optTypesDefault.Checked)
		{
			this.lblTypeExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.TypeItems);
		}
		else if (this.optTypesNoColor.Checked)
		{
			this.lblTypeExample.ForeColor = new System.Drawing.Color();
		}
	}

	/// <summary>
	/// The comment radio buttons share commentsOptionChanged.
	/// </summary>
	private void optCommentsDefault_CheckedChanged(object sender, EventArgs e)
	{
		this.commentsOptionChanged();
	}

	private void optCommentsNoColor_CheckedChanged(object sender, EventArgs e)
	{
		this.commentsOptionChanged();
	}

	private void optCommentsOther_CheckedChanged(object sender, EventArgs e)
	{
		this.commentsOptionChanged();
	}

	private void cboCommentColor_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.lblCommentExample.ForeColor = (System.Drawing.Color)this.cboCommentColor.SelectedItem;
	}

	/// <summary>
	/// Same rules as keywordsOptionChanged, applied to comments.
	/// </summary>
	private void commentsOptionChanged()
	{
		this.cboCommentColor.Enabled = this.optCommentsOther.Checked;

		if (this.optCommentsOther.Checked)
		{
			this.cboCommentColor.SelectedItem = Globals.GetDefaultSnippetColor(SnippetColorItem.CommentItems);
			this.lblCommentExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.CommentItems);
		}
		else if (this.optCommentsDefault.Checked)
		{
			this.lblCommentExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.CommentItems);
		}
		else if (this.optCommentsNoColor.Checked)
		{
			this.lblCommentExample.ForeColor = new System.Drawing.Color();
		}
	}

	/// <summary>
	/// The string literal radio buttons share stringLiteralsOptionChanged.
	/// </summary>
	private void optStringLiteralsDefault_CheckedChanged(object sender, EventArgs e)
	{
		this.stringLiteralsOptionChanged();
	}

	private void optStringLiteralsNoColor_CheckedChanged(object sender, EventArgs e)
	{
		this.stringLiteralsOptionChanged();
	}

	private void optStringLiteralsOther_CheckedChanged(object sender, EventArgs e)
	{
		this.stringLiteralsOptionChanged();
	}

	private void cboStringLiteralColor_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.lblStringLiteralExample.ForeColor = (System.Drawing.Color)this.cboStringLiteralColor.SelectedItem;
	}

	/// <summary>
	/// Same rules as keywordsOptionChanged, applied to string literals.
	/// </summary>
	private void stringLiteralsOptionChanged()
	{
		this.cboStringLiteralColor.Enabled = this.optStringLiteralsOther.Checked;

		if (this.optStringLiteralsOther.Checked)
		{
			this.cboStringLiteralColor.SelectedItem = Globals.GetDefaultSnippetColor(SnippetColorItem.StringLiteralItems);
			this.lblStringLiteralExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.StringLiteralItems);
		}
		else if (this.optStringLiteralsDefault.Checked)
		{
			this.lblStringLiteralExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.StringLiteralItems);
		}
		else if (this.optStringLiteralsNoColor.Checked)
		{
			this.lblStringLiteralExample.ForeColor = new System.Drawing.Color();
		}
	}

	/// <summary>
	/// The preprocessor radio buttons share preprocessorOptionChanged.
	/// </summary>
	private void optPreprocessorDefault_CheckedChanged(object sender, EventArgs e)
	{
		this.preprocessorOptionChanged();
	}

	private void optPreprocessorNoColor_CheckedChanged(object sender, EventArgs e)
	{
		this.preprocessorOptionChanged();
	}

	private void optPreprocessorOther_CheckedChanged(object sender, EventArgs e)
	{
		this.preprocessorOptionChanged();
	}

	private void cboPreprocessorColor_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.lblPreprocessorExample.ForeColor = (System.Drawing.Color)this.cboPreprocessorColor.SelectedItem;
	}

	/// <summary>
	/// Same rules as keywordsOptionChanged, using the PreprocessorTermItems default.
	/// </summary>
	private void preprocessorOptionChanged()
	{
		this.cboPreprocessorColor.Enabled = this.optPreprocessorOther.Checked;

		if (this.optPreprocessorOther.Checked)
		{
			this.cboPreprocessorColor.SelectedItem = Globals.GetDefaultSnippetColor(SnippetColorItem.PreprocessorTermItems);
			this.lblPreprocessorExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.PreprocessorTermItems);
		}
		else if (this.optPreprocessorDefault.Checked)
		{
			this.lblPreprocessorExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.PreprocessorTermItems);
		}
		else if (this.optPreprocessorNoColor.Checked)
		{
			this.lblPreprocessorExample.ForeColor = new System.Drawing.Color();
		}
	}

	/// <summary>
	/// Handlers for the include files and module names tab, which the constructor removes from the
	/// tab control.
	/// </summary>
	private void optIncludeFilesOrModuleNamesDefault_CheckedChanged(object sender, EventArgs e)
	{
		this.IncludeFilesOrModuleNamesOptionChanged();
	}

	private void optIncludeFilesOrModuleNamesNoColor_CheckedChanged(object sender, EventArgs e)
	{
		this.IncludeFilesOrModuleNamesOptionChanged();
	}

	private void optIncludeFilesOrModuleNamesOther_CheckedChanged(object sender, EventArgs e)
	{
		this.IncludeFilesOrModuleNamesOptionChanged();
	}

	private void cboIncludeFilesOrModuleNamesColor_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.lblIncludeFilesOrModuleNamesExample.ForeColor = (System.Drawing.Color)this.cboIncludeFilesOrModuleNamesColor.SelectedItem;
	}

	/// <summary>
	/// Same rules as the other helpers, using the IncludeFilesOrModuleNames default.
	/// </summary>
	private void IncludeFilesOrModuleNamesOptionChanged()
	{
		this.cboIncludeFilesOrModuleNamesColor.Enabled = this.optIncludeFilesOrModuleNamesOther.Checked;

		if (this.optIncludeFilesOrModuleNamesOther.Checked)
		{
			this.cboIncludeFilesOrModuleNamesColor.SelectedItem = Globals.GetDefaultSnippetColor(SnippetColorItem.IncludeFilesOrModuleNames);
			this.lblIncludeFilesOrModuleNamesExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.IncludeFilesOrModuleNames);
		}
		else if (this.optIncludeFilesOrModuleNamesDefault.Checked)
		{
			this.lblIncludeFilesOrModuleNamesExample.ForeColor = Globals.GetDefaultSnippetColor(SnippetColorItem.IncludeFilesOrModuleNames);
		}
		else if (this.optIncludeFilesOrModuleNamesNoColor.Checked)
		{
			this.lblIncludeFilesOrModuleNamesExample.ForeColor = new System.Drawing.Color();
		}
	}


    /// <summary>
    /// The components container is disposed only when disposing is true, and then the base form
    /// releases the controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
	    if (disposing)
	    {
		    if (this.components != null)
		    {
			    this.components.Dispose();
		    }
	    }
	    base.Dispose(disposing);
    }

    /// <summary>
    /// Builds six tabs with the same layout: an example label, a color list and Default, None and
    /// Other radio buttons. It also wires every event handler, which is why the constructor must
    /// call it before setting any radio button. Enter maps to OK and Esc to Cancel, and the
    /// placeholder title is replaced in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
	    this.cmdCancel = new System.Windows.Forms.Button();
	    this.cmdOK = new System.Windows.Forms.Button();
	    this.tabSyntaxColoring = new System.Windows.Forms.TabControl();
	    this.tabKeywords = new System.Windows.Forms.TabPage();
	    this.lblKeywordExample = new System.Windows.Forms.Label();
	    this.cboKeywordColor = new System.Windows.Forms.ComboBox();
	    this.optKeywordsOther = new System.Windows.Forms.RadioButton();
	    this.optKeywordsNoColor = new System.Windows.Forms.RadioButton();
	    this.optKeywordsDefault = new System.Windows.Forms.RadioButton();
	    this.tabTypes = new System.Windows.Forms.TabPage();
	    this.lblTypeExample = new System.Windows.Forms.Label();
	    this.cboTypeColor = new System.Windows.Forms.ComboBox();
	    this.optTypesOther = new System.Windows.Forms.RadioButton();
	    this.optTypesNoColor = new System.Windows.Forms.RadioButton();
	    this.optTypesDefault = new System.Windows.Forms.RadioButton();
	    this.tabComments = new System.Windows.Forms.TabPage();
	    this.lblCommentExample = new System.Windows.Forms.Label();
	    this.cboCommentColor = new System.Windows.Forms.ComboBox();
	    this.optCommentsOther = new System.Windows.Forms.RadioButton();
	    this.optCommentsNoColor = new System.Windows.Forms.RadioButton();
	    this.optCommentsDefault = new System.Windows.Forms.RadioButton();
	    this.tabStringLiterals = new System.Windows.Forms.TabPage();
	    this.lblStringLiteralExample = new System.Windows.Forms.Label();
	    this.cboStringLiteralColor = new System.Windows.Forms.ComboBox();
	    this.optStringLiteralsOther = new System.Windows.Forms.RadioButton();
	    this.optStringLiteralsNoColor = new System.Windows.Forms.RadioButton();
	    this.optStringLiteralsDefault = new System.Windows.Forms.RadioButton();
	    this.tabPreprocessor = new System.Windows.Forms.TabPage();
	    this.lblPreprocessorExample = new System.Windows.Forms.Label();
	    this.cboPreprocessorColor = new System.Windows.Forms.ComboBox();
	    this.optPreprocessorOther = new System.Windows.Forms.RadioButton();
	    this.optPreprocessorNoColor = new System.Windows.Forms.RadioButton();
	    this.optPreprocessorDefault = new System.Windows.Forms.RadioButton();
	    this.tabIncludeFilesAndModuleNames = new System.Windows.Forms.TabPage();
	    this.lblIncludeFilesOrModuleNamesExample = new System.Windows.Forms.Label();
	    this.cboIncludeFilesOrModuleNamesColor = new System.Windows.Forms.ComboBox();
	    this.optIncludeFilesOrModuleNamesOther = new System.Windows.Forms.RadioButton();
	    this.optIncludeFilesOrModuleNamesNoColor = new System.Windows.Forms.RadioButton();
	    this.optIncludeFilesOrModuleNamesDefault = new System.Windows.Forms.RadioButton();
	    this.tabSyntaxColoring.SuspendLayout();
	    this.tabKeywords.SuspendLayout();
	    this.tabTypes.SuspendLayout();
	    this.tabComments.SuspendLayout();
	    this.tabStringLiterals.SuspendLayout();
	    this.tabPreprocessor.SuspendLayout();
	    this.tabIncludeFilesAndModuleNames.SuspendLayout();
	    this.SuspendLayout();
	    //
	    // cmdCancel
	    //
	    this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	    this.cmdCancel.Location = new System.Drawing.Point(368, 191);
	    this.cmdCancel.Name = "cmdCancel";
	    this.cmdCancel.Size = new System.Drawing.Size(100, 32);
	    this.cmdCancel.TabIndex = 8;
	    this.cmdCancel.Text = "Cancel";
	    this.cmdCancel.UseVisualStyleBackColor = true;
	    this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
	    //
	    // cmdOK
	    //
	    this.cmdOK.Location = new System.Drawing.Point(263, 191);
	    this.cmdOK.Name = "cmdOK";
	    this.cmdOK.Size = new System.Drawing.Size(100, 32);
	    this.cmdOK.TabIndex = 7;
	    this.cmdOK.Text = "OK";
	    this.cmdOK.UseVisualStyleBackColor = true;
	    this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
	    //
	    // tabSyntaxColoring
	    //
	    this.tabSyntaxColoring.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
	    this.tabSyntaxColoring.Controls.Add(this.tabKeywords);
	    this.tabSyntaxColoring.Controls.Add(this.tabTypes);
	    this.tabSyntaxColoring.Controls.Add(this.tabComments);
	    this.tabSyntaxColoring.Controls.Add(this.tabStringLiterals);
	    this.tabSyntaxColoring.Controls.Add(this.tabPreprocessor);
	    this.tabSyntaxColoring.Controls.Add(this.tabIncludeFilesAndModuleNames);
	    this.tabSyntaxColoring.Location = new System.Drawing.Point(12, 12);
	    this.tabSyntaxColoring.Name = "tabSyntaxColoring";
	    this.tabSyntaxColoring.SelectedIndex = 0;
	    this.tabSyntaxColoring.Size = new System.Drawing.Size(460, 172);
	    this.tabSyntaxColoring.TabIndex = 9;
	    //
	    // tabKeywords
	    //
	    this.tabKeywords.BackColor = System.Drawing.SystemColors.Window;
	    this.tabKeywords.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.tabKeywords.Controls.Add(this.lblKeywordExample);
	    this.tabKeywords.Controls.Add(this.cboKeywordColor);
	    this.tabKeywords.Controls.Add(this.optKeywordsOther);
	    this.tabKeywords.Controls.Add(this.optKeywordsNoColor);
	    this.tabKeywords.Controls.Add(this.optKeywordsDefault);
	    this.tabKeywords.Location = new System.Drawing.Point(4, 32);
	    this.tabKeywords.Name = "tabKeywords";
	    this.tabKeywords.Padding = new System.Windows.Forms.Padding(3);
	    this.tabKeywords.Size = new System.Drawing.Size(452, 136);
	    this.tabKeywords.TabIndex = 0;
	    this.tabKeywords.Text = "Keywords";
	    //
	    // lblKeywordExample
	    //
	    this.lblKeywordExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.lblKeywordExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
	    this.lblKeywordExample.Location = new System.Drawing.Point(12, 12);
	    this.lblKeywordExample.Name = "lblKeywordExample";
	    this.lblKeywordExample.Size = new System.Drawing.Size(119, 23);
	    this.lblKeywordExample.TabIndex = 5;
	    this.lblKeywordExample.Text = "Example";
	    //
	    // cboKeywordColor
	    //
	    this.cboKeywordColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.cboKeywordColor.FormattingEnabled = true;
	    this.cboKeywordColor.Location = new System.Drawing.Point(183, 93);
	    this.cboKeywordColor.Name = "cboKeywordColor";
	    this.cboKeywordColor.Size = new System.Drawing.Size(169, 28);
	    this.cboKeywordColor.TabIndex = 9;
	    this.cboKeywordColor.SelectedIndexChanged += new System.EventHandler(this.cboKeywordColor_SelectedIndexChanged);
	    //
	    // optKeywordsOther
	    //
	    this.optKeywordsOther.Location = new System.Drawing.Point(12, 94);
	    this.optKeywordsOther.Name = "optKeywordsOther";
	    this.optKeywordsOther.Size = new System.Drawing.Size(119, 24);
	    this.optKeywordsOther.TabIndex = 8;
	    this.optKeywordsOther.Text = "Other";
	    this.optKeywordsOther.UseVisualStyleBackColor = true;
	    this.optKeywordsOther.CheckedChanged += new System.EventHandler(this.optKeywordsOther_CheckedChanged);
	    //
	    // optKeywordsNoColor
	    //
	    this.optKeywordsNoColor.Location = new System.Drawing.Point(12, 69);
	    this.optKeywordsNoColor.Name = "optKeywordsNoColor";
	    this.optKeywordsNoColor.Size = new System.Drawing.Size(130, 24);
	    this.optKeywordsNoColor.TabIndex = 7;
	    this.optKeywordsNoColor.Text = "None";
	    this.optKeywordsNoColor.UseVisualStyleBackColor = true;
	    this.optKeywordsNoColor.CheckedChanged += new System.EventHandler(this.optKeywordsNoColor_CheckedChanged);
	    //
	    // optKeywordsDefault
	    //
	    this.optKeywordsDefault.Location = new System.Drawing.Point(12, 44);
	    this.optKeywordsDefault.Name = "optKeywordsDefault";
	    this.optKeywordsDefault.Size = new System.Drawing.Size(244, 24);
	    this.optKeywordsDefault.TabIndex = 6;
	    this.optKeywordsDefault.Text = "Default";
	    this.optKeywordsDefault.UseVisualStyleBackColor = true;
	    this.optKeywordsDefault.CheckedChanged += new System.EventHandler(this.optKeywordsDefault_CheckedChanged);
	    //
	    // tabTypes
	    //
	    this.tabTypes.BackColor = System.Drawing.SystemColors.Window;
	    this.tabTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.tabTypes.Controls.Add(this.lblTypeExample);
	    this.tabTypes.Controls.Add(this.cboTypeColor);
	    this.tabTypes.Controls.Add(this.optTypesOther);
	    this.tabTypes.Controls.Add(this.optTypesNoColor);
	    this.tabTypes.Controls.Add(this.optTypesDefault);
	    this.tabTypes.Location = new System.Drawing.Point(4, 32);
	    this.tabTypes.Name = "tabTypes";
	    this.tabTypes.Padding = new System.Windows.Forms.Padding(3);
	    this.tabTypes.Size = new System.Drawing.Size(452, 136);
	    this.tabTypes.TabIndex = 1;
	    this.tabTypes.Text = "Types";
	    //
	    // lblTypeExample
	    //
	    this.lblTypeExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.lblTypeExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
	    this.lblTypeExample.Location = new System.Drawing.Point(12, 12);
	    this.lblTypeExample.Name = "lblTypeExample";
	    this.lblTypeExample.Size = new System.Drawing.Size(119, 23);
	    this.lblTypeExample.TabIndex = 5;
	    this.lblTypeExample.Text = "Example";
	    //
	    // cboTypeColor
	    //
	    this.cboTypeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.cboTypeColor.FormattingEnabled = true;
	    this.cboTypeColor.Location = new System.Drawing.Point(183, 93);
	    this.cboTypeColor.Name = "cboTypeColor";
	    this.cboTypeColor.Size = new System.Drawing.Size(169, 28);
	    this.cboTypeColor.TabIndex = 9;
	    this.cboTypeColor.SelectedIndexChanged += new System.EventHandler(this.cboTypeColor_SelectedIndexChanged);
	    //
	    // optTypesOther
	    //
	    this.optTypesOther.Location = new System.Drawing.Point(12, 94);
	    this.optTypesOther.Name = "optTypesOther";
	    this.optTypesOther.Size = new System.Drawing.Size(119, 24);
	    this.optTypesOther.TabIndex = 8;
	    this.optTypesOther.Text = "Other";
	    this.optTypesOther.UseVisualStyleBackColor = true;
	    this.optTypesOther.CheckedChanged += new System.EventHandler(this.optTypesOther_CheckedChanged);
	    //
	    // optTypesNoColor
	    //
	    this.optTypesNoColor.Location = new System.Drawing.Point(12, 69);
	    this.optTypesNoColor.Name = "optTypesNoColor";
	    this.optTypesNoColor.Size = new System.Drawing.Size(137, 24);
	    this.optTypesNoColor.TabIndex = 7;
	    this.optTypesNoColor.Text = "None";
	    this.optTypesNoColor.UseVisualStyleBackColor = true;
	    this.optTypesNoColor.CheckedChanged += new System.EventHandler(this.optTypesNoColor_CheckedChanged);
	    //
	    // optTypesDefault
	    //
	    this.optTypesDefault.Location = new System.Drawing.Point(12, 44);
	    this.optTypesDefault.Name = "optTypesDefault";
	    this.optTypesDefault.Size = new System.Drawing.Size(244, 24);
	    this.optTypesDefault.TabIndex = 6;
	    this.optTypesDefault.Text = "Default";
	    this.optTypesDefault.UseVisualStyleBackColor = true;
	    this.optTypesDefault.CheckedChanged += new System.EventHandler(this.optTypesDefault_CheckedChanged);
	    //
	    // tabComments
	    //
	    this.tabComments.BackColor = System.Drawing.SystemColors.Window;
	    this.tabComments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.tabComments.Controls.Add(this.lblCommentExample);
	    this.tabComments.Controls.Add(this.cboCommentColor);
	    this.tabComments.Controls.Add(this.optCommentsOther);
	    this.tabComments.Controls.Add(this.optCommentsNoColor);
	    this.tabComments.Controls.Add(this.optCommentsDefault);
	    this.tabComments.Location = new System.Drawing.Point(4, 32);
	    this.tabComments.Name = "tabComments";
	    this.tabComments.Size = new System.Drawing.Size(452, 136);
	    this.tabComments.TabIndex = 2;
	    this.tabComments.Text = "Comments";
	    //
	    // lblCommentExample
	    //
	    this.lblCommentExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.lblCommentExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
	    this.lblCommentExample.Location = new System.Drawing.Point(12, 12);
	    this.lblCommentExample.Name = "lblCommentExample";
	    this.lblCommentExample.Size = new System.Drawing.Size(119, 23);
	    this.lblCommentExample.TabIndex = 5;
	    this.lblCommentExample.Text = "Example";
	    //
	    // cboCommentColor
	    //
	    this.cboCommentColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.cboCommentColor.FormattingEnabled = true;
	    this.cboCommentColor.Location = new System.Drawing.Point(183, 93);
	    this.cboCommentColor.Name = "cboCommentColor";
	    this.cboCommentColor.Size = new System.Drawing.Size(169, 28);
	    this.cboCommentColor.TabIndex = 9;
	    this.cboCommentColor.SelectedIndexChanged += new System.EventHandler(this.cboCommentColor_SelectedIndexChanged);
	    //
	    // optCommentsOther
	    //
	    this.optCommentsOther.Location = new System.Drawing.Point(12, 94);
	    this.optCommentsOther.Name = "optCommentsOther";
	    this.optCommentsOther.Size = new System.Drawing.Size(119, 24);
	    this.optCommentsOther.TabIndex = 8;
	    this.optCommentsOther.Text = "Other";
	    this.optCommentsOther.UseVisualStyleBackColor = true;
	    this.optCommentsOther.CheckedChanged += new System.EventHandler(this.optCommentsOther_CheckedChanged);
	    //
	    // optCommentsNoColor
	    //
	    this.optCommentsNoColor.Location = new System.Drawing.Point(12, 69);
	    this.optCommentsNoColor.Name = "optCommentsNoColor";
	    this.optCommentsNoColor.Size = new System.Drawing.Size(137, 24);
	    this.optCommentsNoColor.TabIndex = 7;
	    this.optCommentsNoColor.Text = "None";
	    this.optCommentsNoColor.UseVisualStyleBackColor = true;
	    this.optCommentsNoColor.CheckedChanged += new System.EventHandler(this.optCommentsNoColor_CheckedChanged);
	    //
	    // optCommentsDefault
	    //
	    this.optCommentsDefault.Location = new System.Drawing.Point(12, 44);
	    this.optCommentsDefault.Name = "optCommentsDefault";
	    this.optCommentsDefault.Size = new System.Drawing.Size(244, 24);
	    this.optCommentsDefault.TabIndex = 6;
	    this.optCommentsDefault.Text = "Default";
	    this.optCommentsDefault.UseVisualStyleBackColor = true;
	    this.optCommentsDefault.CheckedChanged += new System.EventHandler(this.optCommentsDefault_CheckedChanged);
	    //
	    // tabStringLiterals
	    //
	    this.tabStringLiterals.BackColor = System.Drawing.SystemColors.Window;
	    this.tabStringLiterals.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.tabStringLiterals.Controls.Add(this.lblStringLiteralExample);
	    this.tabStringLiterals.Controls.Add(this.cboStringLiteralColor);
	    this.tabStringLiterals.Controls.Add(this.optStringLiteralsOther);
	    this.tabStringLiterals.Controls.Add(this.optStringLiteralsNoColor);
	    this.tabStringLiterals.Controls.Add(this.optStringLiteralsDefault);
	    this.tabStringLiterals.Location = new System.Drawing.Point(4, 32);
	    this.tabStringLiterals.Name = "tabStringLiterals";
	    this.tabStringLiterals.Size = new System.Drawing.Size(452, 136);
	    this.tabStringLiterals.TabIndex = 3;
	    this.tabStringLiterals.Text = "String Literals";
	    //
	    // lblStringLiteralExample
	    //
	    this.lblStringLiteralExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.lblStringLiteralExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
	    this.lblStringLiteralExample.Location = new System.Drawing.Point(12, 12);
	    this.lblStringLiteralExample.Name = "lblStringLiteralExample";
	    this.lblStringLiteralExample.Size = new System.Drawing.Size(119, 23);
	    this.lblStringLiteralExample.TabIndex = 5;
	    this.lblStringLiteralExample.Text = "Example";
	    //
	    // cboStringLiteralColor
	    //
	    this.cboStringLiteralColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.cboStringLiteralColor.FormattingEnabled = true;
	    this.cboStringLiteralColor.Location = new System.Drawing.Point(183, 93);
	    this.cboStringLiteralColor.Name = "cboStringLiteralColor";
	    this.cboStringLiteralColor.Size = new System.Drawing.Size(169, 28);
	    this.cboStringLiteralColor.TabIndex = 9;
	    this.cboStringLiteralColor.SelectedIndexChanged += new System.EventHandler(this.cboStringLiteralColor_SelectedIndexChanged);
	    //
	    // optStringLiteralsOther
	    //
	    this.optStringLiteralsOther.Location = new System.Drawing.Point(12, 94);
	    this.optStringLiteralsOther.Name = "optStringLiteralsOther";
	    this.optStringLiteralsOther.Size = new System.Drawing.Size(119, 24);
	    this.optStringLiteralsOther.TabIndex = 8;
	    this.optStringLiteralsOther.Text = "Other";
	    this.optStringLiteralsOther.UseVisualStyleBackColor = true;
	    this.optStringLiteralsOther.CheckedChanged += new System.EventHandler(this.optStringLiteralsOther_CheckedChanged);
	    //
	    // optStringLiteralsNoColor
	    //
	    this.optStringLiteralsNoColor.Location = new System.Drawing.Point(12, 69);
	    this.optStringLiteralsNoColor.Name = "optStringLiteralsNoColor";
	    this.optStringLiteralsNoColor.Size = new System.Drawing.Size(137, 24);
	    this.optStringLiteralsNoColor.TabIndex = 7;
	    this.optStringLiteralsNoColor.Text = "None";
	    this.optStringLiteralsNoColor.UseVisualStyleBackColor = true;
	    this.optStringLiteralsNoColor.CheckedChanged += new System.EventHandler(this.optStringLiteralsNoColor_CheckedChanged);
	    //
	    // optStringLiteralsDefault
	    //
	    this.optStringLiteralsDefault.Location = new System.Drawing.Point(12, 44);
	    this.optStringLiteralsDefault.Name = "optStringLiteralsDefault";
	    this.optStringLiteralsDefault.Size = new System.Drawing.Size(244, 24);
	    this.optStringLiteralsDefault.TabIndex = 6;
	    this.optStringLiteralsDefault.Text = "Default";
	    this.optStringLiteralsDefault.UseVisualStyleBackColor = true;
	    this.optStringLiteralsDefault.CheckedChanged += new System.EventHandler(this.optStringLiteralsDefault_CheckedChanged);
	    //
	    // tabPreprocessor
	    //
	    this.tabPreprocessor.BackColor = System.Drawing.SystemColors.Window;
	    this.tabPreprocessor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.tabPreprocessor.Controls.Add(this.lblPreprocessorExample);
	    this.tabPreprocessor.Controls.Add(this.cboPreprocessorColor);
	    this.tabPreprocessor.Controls.Add(this.optPreprocessorOther);
	    this.tabPreprocessor.Controls.Add(this.optPreprocessorNoColor);
	    this.tabPreprocessor.Controls.Add(this.optPreprocessorDefault);
	    this.tabPreprocessor.Location = new System.Drawing.Point(4, 32);
	    this.tabPreprocessor.Name = "tabPreprocessor";
	    this.tabPreprocessor.Size = new System.Drawing.Size(452, 136);
	    this.tabPreprocessor.TabIndex = 4;
	    this.tabPreprocessor.Text = "Preprocessor";
	    //
	    // lblPreprocessorExample
	    //
	    this.lblPreprocessorExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.lblPreprocessorExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
	    this.lblPreprocessorExample.Location = new System.Drawing.Point(12, 12);
	    this.lblPreprocessorExample.Name = "lblPreprocessorExample";
	    this.lblPreprocessorExample.Size = new System.Drawing.Size(119, 23);
	    this.lblPreprocessorExample.TabIndex = 5;
	    this.lblPreprocessorExample.Text = "Example";
	    //
	    // cboPreprocessorColor
	    //
	    this.cboPreprocessorColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.cboPreprocessorColor.FormattingEnabled = true;
	    this.cboPreprocessorColor.Location = new System.Drawing.Point(183, 93);
	    this.cboPreprocessorColor.Name = "cboPreprocessorColor";
	    this.cboPreprocessorColor.Size = new System.Drawing.Size(169, 28);
	    this.cboPreprocessorColor.TabIndex = 9;
	    this.cboPreprocessorColor.SelectedIndexChanged += new System.EventHandler(this.cboPreprocessorColor_SelectedIndexChanged);
	    //
	    // optPreprocessorOther
	    //
	    this.optPreprocessorOther.Location = new System.Drawing.Point(12, 94);
	    this.optPreprocessorOther.Name = "optPreprocessorOther";
	    this.optPreprocessorOther.Size = new System.Drawing.Size(119, 24);
	    this.optPreprocessorOther.TabIndex = 8;
	    this.optPreprocessorOther.Text = "Other";
	    this.optPreprocessorOther.UseVisualStyleBackColor = true;
	    this.optPreprocessorOther.CheckedChanged += new System.EventHandler(this.optPreprocessorOther_CheckedChanged);
	    //
	    // optPreprocessorNoColor
	    //
	    this.optPreprocessorNoColor.Location = new System.Drawing.Point(12, 69);
	    this.optPreprocessorNoColor.Name = "optPreprocessorNoColor";
	    this.optPreprocessorNoColor.Size = new System.Drawing.Size(137, 24);
	    this.optPreprocessorNoColor.TabIndex = 7;
	    this.optPreprocessorNoColor.Text = "None";
	    this.optPreprocessorNoColor.UseVisualStyleBackColor = true;
	    this.optPreprocessorNoColor.CheckedChanged += new System.EventHandler(this.optPreprocessorNoColor_CheckedChanged);
	    //
	    // optPreprocessorDefault
	    //
	    this.optPreprocessorDefault.Location = new System.Drawing.Point(12, 44);
	    this.optPreprocessorDefault.Name = "optPreprocessorDefault";
	    this.optPreprocessorDefault.Size = new System.Drawing.Size(244, 24);
	    this.optPreprocessorDefault.TabIndex = 6;
	    this.optPreprocessorDefault.Text = "Default";
	    this.optPreprocessorDefault.UseVisualStyleBackColor = true;
	    this.optPreprocessorDefault.CheckedChanged += new System.EventHandler(this.optPreprocessorDefault_CheckedChanged);
	    //
	    // tabIncludeFilesAndModuleNames
	    //
	    this.tabIncludeFilesAndModuleNames.BackColor = System.Drawing.SystemColors.Window;
	    this.tabIncludeFilesAndModuleNames.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.tabIncludeFilesAndModuleNames.Controls.Add(this.lblIncludeFilesOrModuleNamesExample);
	    this.tabIncludeFilesAndModuleNames.Controls.Add(this.cboIncludeFilesOrModuleNamesColor);
	    this.tabIncludeFilesAndModuleNames.Controls.Add(this.optIncludeFilesOrModuleNamesOther);
	    this.tabIncludeFilesAndModuleNames.Controls.Add(this.optIncludeFilesOrModuleNamesNoColor);
	    this.tabIncludeFilesAndModuleNames.Controls.Add(this.optIncludeFilesOrModuleNamesDefault);
	    this.tabIncludeFilesAndModuleNames.Location = new System.Drawing.Point(4, 32);
	    this.tabIncludeFilesAndModuleNames.Name = "tabIncludeFilesAndModuleNames";
	    this.tabIncludeFilesAndModuleNames.Size = new System.Drawing.Size(452, 136);
	    this.tabIncludeFilesAndModuleNames.TabIndex = 5;
	    this.tabIncludeFilesAndModuleNames.Text = "Include Files & Module Names";
	    //
	    // lblIncludeFilesOrModuleNamesExample
	    //
	    this.lblIncludeFilesOrModuleNamesExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.lblIncludeFilesOrModuleNamesExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
	    this.lblIncludeFilesOrModuleNamesExample.Location = new System.Drawing.Point(12, 12);
	    this.lblIncludeFilesOrModuleNamesExample.Name = "lblIncludeFilesOrModuleNamesExample";
	    this.lblIncludeFilesOrModuleNamesExample.Size = new System.Drawing.Size(119, 23);
	    this.lblIncludeFilesOrModuleNamesExample.TabIndex = 5;
	    this.lblIncludeFilesOrModuleNamesExample.Text = "Example";
	    //
	    // cboIncludeFilesOrModuleNamesColor
	    //
	    this.cboIncludeFilesOrModuleNamesColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.cboIncludeFilesOrModuleNamesColor.FormattingEnabled = true;
	    this.cboIncludeFilesOrModuleNamesColor.Location = new System.Drawing.Point(183, 93);
	    this.cboIncludeFilesOrModuleNamesColor.Name = "cboIncludeFilesOrModuleNamesColor";
	    this.cboIncludeFilesOrModuleNamesColor.Size = new System.Drawing.Size(169, 28);
	    this.cboIncludeFilesOrModuleNamesColor.TabIndex = 9;
	    this.cboIncludeFilesOrModuleNamesColor.SelectedIndexChanged += new System.EventHandler(this.cboIncludeFilesOrModuleNamesColor_SelectedIndexChanged);
	    //
	    // optIncludeFilesOrModuleNamesOther
	    //
	    this.optIncludeFilesOrModuleNamesOther.Location = new System.Drawing.Point(12, 94);
	    this.optIncludeFilesOrModuleNamesOther.Name = "optIncludeFilesOrModuleNamesOther";
	    this.optIncludeFilesOrModuleNamesOther.Size = new System.Drawing.Size(119, 24);
	    this.optIncludeFilesOrModuleNamesOther.TabIndex = 8;
	    this.optIncludeFilesOrModuleNamesOther.Text = "Other";
	    this.optIncludeFilesOrModuleNamesOther.UseVisualStyleBackColor = true;
	    this.optIncludeFilesOrModuleNamesOther.CheckedChanged += new System.EventHandler(this.optIncludeFilesOrModuleNamesOther_CheckedChanged);
	    //
	    // optIncludeFilesOrModuleNamesNoColor
	    //
	    this.optIncludeFilesOrModuleNamesNoColor.Location = new System.Drawing.Point(12, 69);
	    this.optIncludeFilesOrModuleNamesNoColor.Name = "optIncludeFilesOrModuleNamesNoColor";
	    this.optIncludeFilesOrModuleNamesNoColor.Size = new System.Drawing.Size(137, 24);
	    this.optIncludeFilesOrModuleNamesNoColor.TabIndex = 7;
	    this.optIncludeFilesOrModuleNamesNoColor.Text = "None";
	    this.optIncludeFilesOrModuleNamesNoColor.UseVisualStyleBackColor = true;
	    this.optIncludeFilesOrModuleNamesNoColor.CheckedChanged += new System.EventHandler(this.optIncludeFilesOrModuleNamesNoColor_CheckedChanged);
	    //
	    // optIncludeFilesOrModuleNamesDefault
	    //
	    this.optIncludeFilesOrModuleNamesDefault.Location = new System.Drawing.Point(12, 44);
	    this.optIncludeFilesOrModuleNamesDefault.Name = "optIncludeFilesOrModuleNamesDefault";
	    this.optIncludeFilesOrModuleNamesDefault.Size = new System.Drawing.Size(244, 24);
	    this.optIncludeFilesOrModuleNamesDefault.TabIndex = 6;
	    this.optIncludeFilesOrModuleNamesDefault.Text = "Default";
	    this.optIncludeFilesOrModuleNamesDefault.UseVisualStyleBackColor = true;
	    this.optIncludeFilesOrModuleNamesDefault.CheckedChanged += new System.EventHandler(this.optIncludeFilesOrModuleNamesDefault_CheckedChanged);
	    //
	    // frmSnippetSyntaxColors
	    //
	    this.AcceptButton = this.cmdOK;
	    this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
	    this.BackColor = System.Drawing.SystemColors.Control;
	    this.CancelButton = this.cmdCancel;
	    this.ClientSize = new System.Drawing.Size(484, 235);
	    this.Controls.Add(this.tabSyntaxColoring);
	    this.Controls.Add(this.cmdOK);
	    this.Controls.Add(this.cmdCancel);
	    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	    this.MaximizeBox = false;
	    this.MinimizeBox = false;
	    this.Name = "frmSnippetSyntaxColors";
	    this.ShowInTaskbar = false;
	    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	    this.Text = "<set at runtime>";
	    this.tabSyntaxColoring.ResumeLayout(false);
	    this.tabKeywords.ResumeLayout(false);
	    this.tabTypes.ResumeLayout(false);
	    this.tabComments.ResumeLayout(false);
	    this.tabStringLiterals.ResumeLayout(false);
	    this.tabPreprocessor.ResumeLayout(false);
	    this.tabIncludeFilesAndModuleNames.ResumeLayout(false);
	    this.ResumeLayout(false);

    }

	/// <summary>
	/// Container released in Dispose when it is not null.
	/// </summary>
	private System.ComponentModel.Container components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.TabControl tabSyntaxColoring;
	/// <summary>
	/// Each category tab holds five controls, named by the lbl, cbo and opt prefixes followed by
	/// the category.
	/// </summary>
	private System.Windows.Forms.TabPage tabKeywords;
	private System.Windows.Forms.Label lblKeywordExample;
	private System.Windows.Forms.ComboBox cboKeywordColor;
	private System.Windows.Forms.RadioButton optKeywordsOther;
	private System.Windows.Forms.RadioButton optKeywordsNoColor;
	private System.Windows.Forms.RadioButton optKeywordsDefault;
	private System.Windows.Forms.TabPage tabTypes;
	private System.Windows.Forms.Label lblTypeExample;
	private System.Windows.Forms.ComboBox cboTypeColor;
	private System.Windows.Forms.RadioButton optTypesOther;
	private System.Windows.Forms.RadioButton optTypesNoColor;
	private System.Windows.Forms.RadioButton optTypesDefault;
	private System.Windows.Forms.TabPage tabComments;
	private System.Windows.Forms.Label lblCommentExample;
	private System.Windows.Forms.ComboBox cboCommentColor;
	private System.Windows.Forms.RadioButton optCommentsOther;
	private System.Windows.Forms.RadioButton optCommentsNoColor;
	private System.Windows.Forms.RadioButton optCommentsDefault;
	private System.Windows.Forms.TabPage tabStringLiterals;
	private System.Windows.Forms.Label lblStringLiteralExample;
	private System.Windows.Forms.ComboBox cboStringLiteralColor;
	private System.Windows.Forms.RadioButton optStringLiteralsOther;
	private System.Windows.Forms.RadioButton optStringLiteralsNoColor;
	private System.Windows.Forms.RadioButton optStringLiteralsDefault;
	private System.Windows.Forms.TabPage tabPreprocessor;
	private System.Windows.Forms.Label lblPreprocessorExample;
	private System.Windows.Forms.ComboBox cboPreprocessorColor;
	private System.Windows.Forms.RadioButton optPreprocessorOther;
	private System.Windows.Forms.RadioButton optPreprocessorNoColor;
	private System.Windows.Forms.RadioButton optPreprocessorDefault;
	/// <summary>
	/// The constructor removes this tab from tabSyntaxColoring, but its controls and handlers are
	/// still created.
	/// </summary>
	private System.Windows.Forms.TabPage tabIncludeFilesAndModuleNames;
	private System.Windows.Forms.Label lblIncludeFilesOrModuleNamesExample;
	private System.Windows.Forms.ComboBox cboIncludeFilesOrModuleNamesColor;
	private System.Windows.Forms.RadioButton optIncludeFilesOrModuleNamesOther;
	private System.Windows.Forms.RadioButton optIncludeFilesOrModuleNamesNoColor;
	private System.Windows.Forms.RadioButton optIncludeFilesOrModuleNamesDefault;
}
