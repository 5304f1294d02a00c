/// <summary>
/// Dialog that edits the snippet colour of each syntax item through three radio choices (default,
/// none, other) plus a combo of named colours. A preview label on each tab shows the current
/// choice, and OK writes all of them to TorbeLio.
/// </summary>
internal class frmSnippetSyntaxColors : BaseForm
{
	/// <summary>
	/// Container for designer components; Dispose releases it only when it is non-null.
	/// </summary>
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	/// <summary>
	/// Holds one tab page per syntax item, and every page carries the same group of controls: a
	/// preview label, a colour combo and three radio buttons.
	/// </summary>
	private System.Windows.Forms.TabControl tabSyntaxColoring;
	private System.Windows.Forms.TabPage tabKeywords;
	private System.Windows.Forms.Label lblKeywordExample;
	/// <summary>
	/// The items are System.Drawing.Color values rather than strings, so the handlers cast
	/// SelectedItem straight back to Color and the list shows each item's ToString text.
	/// </summary>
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
	/// <summary>
	/// This page and the include-files page are built by InitializeComponent but taken off the tab
	/// control at the end of the constructor, and their combos are not filled with colours.
	/// </summary>
	private System.Windows.Forms.TabPage tabPreprocessor;
	private System.Windows.Forms.Label lblPreprocessorExample;
	private System.Windows.Forms.ComboBox cboPreprocessorColor;
	private System.Windows.Forms.RadioButton optPreprocessorOther;
	private System.Windows.Forms.RadioButton optPreprocessorNoColor;
	private System.Windows.Forms.RadioButton optPreprocessorDefault;
	private System.Windows.Forms.TabPage tabIncludeFilesAndModuleNames;
	private System.Windows.Forms.Label lblIncludeFilesOrModuleNamesExample;
	private System.Windows.Forms.ComboBox cboIncludeFilesOrModuleNamesColor;
	private System.Windows.Forms.RadioButton optIncludeFilesOrModuleNamesOther;
	private System.Windows.Forms.RadioButton optIncludeFilesOrModuleNamesNoColor;
	private System.Windows.Forms.RadioButton optIncludeFilesOrModuleNamesDefault;

	/// <summary>
	/// Fills four colour lists, sets each of the four visible tabs from the stored colour, then
	/// removes the last two tabs. InitializeComponent must run first because it creates the
	/// controls and wires their events, and the later Checked and SelectedItem assignments raise
	/// those events.
	/// </summary>
	public frmSnippetSyntaxColors()
	{
		InitializeComponent();
		// Replaces the placeholder title that InitializeComponent sets.
		this.Text = "Snippet Syntax Coloring";
		System.Type colorType = typeof(System.Drawing.Color);

		// Reads every public property of Color whose type is Color and takes its value with a null
		// target, so each property is read as a static named colour, in reflection order. The same
		// sequence goes into each of the four combos.
		foreach (var color in System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(colorType.GetProperties(), property => property.PropertyType == colorType), property => (System.Drawing.Color)property.GetValue(null, null)))
		{
			// Transparent is left out of every list, so a stored Transparent colour falls into
			// Other with no matching combo item.
			if (!(color.Name == "Transparent"))
			{
				cboKeywordColor.Items.Add(color);
				cboTypeColor.Items.Add(color);
				cboCommentColor.Items.Add(color);
				cboStringLiteralColor.Items.Add(color);
			}
		}

		// The three branches are tried in order. A colour equal to the default selects Default
		// even if it was stored explicitly. An empty colour, matched by Name against
		// default(Color), selects None. Anything else selects Other.
		System.Drawing.Color keywordColor = TorbeLio.GetColor(SnippetColorItem.KeywordItems);

		if (keywordColor == TorbeLio.GetDefaultColor(SnippetColorItem.KeywordItems))
		{
			// Setting Checked raises CheckedChanged, so UpdateKeywordColor runs here and also sets
			// the combo's Enabled state and the preview.
			optKeywordsDefault.Checked = true;
			cboKeywordColor.Enabled = false;
		}
		else if (keywordColor.Name == default(System.Drawing.Color).Name)
		{
			optKeywordsNoColor.Checked = true;
			cboKeywordColor.Enabled = false;
		}
		else
		{
			// Checking Other first runs UpdateKeywordColor, which puts the default colour in the
			// combo. The next line then replaces it with the stored colour, raising
			// SelectedIndexChanged again. Swapping these two lines would leave the default colour
			// selected.
			optKeywordsOther.Checked = true;
			cboKeywordColor.SelectedItem = keywordColor;
		}

		// Shows the default colour's name in the Default caption; for example, a default of Blue
		// gives "Default (Blue)".
		optKeywordsDefault.Text = "Default (" + TorbeLio.GetDefaultColor(SnippetColorItem.KeywordItems).Name + ")";
		// Set last so the preview shows the stored colour, whatever the radio and combo events
		// above wrote to it.
		lblKeywordExample.ForeColor = keywordColor;
		// The types, comments and string-literal tabs repeat the keyword steps with their own
		// controls and SnippetColorItem value.
		System.Drawing.Color typeColor = TorbeLio.GetColor(SnippetColorItem.TypeItems);

		if (typeColor == TorbeLio.GetDefaultColor(SnippetColorItem.TypeItems))
		{
			optTypesDefault.Checked = true;
			cboTypeColor.Enabled = false;
		}
		else if (typeColor.Name == default(System.Drawing.Color).Name)
		{
			optTypesNoColor.Checked = true;
			cboTypeColor.Enabled = false;
		}
		else
		{
			optTypesOther.Checked = true;
			cboTypeColor.SelectedItem = typeColor;
		}

		optTypesDefault.Text = "Default (" + TorbeLio.GetDefaultColor(SnippetColorItem.TypeItems).Name + ")";
		lblTypeExample.ForeColor = typeColor;
		System.Drawing.Color commentColor = TorbeLio.GetColor(SnippetColorItem.CommentItems);

		if (commentColor == TorbeLio.GetDefaultColor(SnippetColorItem.CommentItems))
		{
			optCommentsDefault.Checked = true;
			cboCommentColor.Enabled = false;
		}
		else if (commentColor.Name == default(System.Drawing.Color).Name)
		{
			optCommentsNoColor.Checked = true;
			cboCommentColor.Enabled = false;
		}
		else
		{
			optCommentsOther.Checked = true;
			cboCommentColor.SelectedItem = commentColor;
		}

		optCommentsDefault.Text = "Default (" + TorbeLio.GetDefaultColor(SnippetColorItem.CommentItems).Name + ")";
		lblCommentExample.ForeColor = commentColor;
		System.Drawing.Color stringLiteralColor = TorbeLio.GetColor(SnippetColorItem.StringLiteralItems);

		if (stringLiteralColor == TorbeLio.GetDefaultColor(SnippetColorItem.StringLiteralItems))
		{
			optStringLiteralsDefault.Checked = true;
			cboStringLiteralColor.Enabled = false;
		}
		else if (stringLiteralColor.Name == default(System.Drawing.Color).Name)
		{
			optStringLiteralsNoColor.Checked = true;
			cboStringLiteralColor.Enabled = false;
		}
		else
		{
			optStringLiteralsOther.Checked = true;
			cboStringLiteralColor.SelectedItem = stringLiteralColor;
		}

		optStringLiteralsDefault.Text = "Default (" + TorbeLio.GetDefaultColor(SnippetColorItem.StringLiteralItems).Name + ")";
		lblStringLiteralExample.ForeColor = stringLiteralColor;
		// Removing these two pages leaves four tabs. OK writes no colour for these two items.
		tabSyntaxColoring.TabPages.Remove(tabPreprocessor);
		tabSyntaxColoring.TabPages.Remove(tabIncludeFilesAndModuleNames);
	}

	/// <summary>
	/// Closes without touching TorbeLio. The designer also gives this button DialogResult.Cancel
	/// and makes it the form's CancelButton, so Escape does the same.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// Writes each of the four items from its checked radio button. Default calls ResetColor
	/// instead of storing the default value, None stores an empty Color, and Other stores the
	/// combo's Color. Preprocessor and include-file colours are not written.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		if (optKeywordsDefault.Checked)
			TorbeLio.ResetColor(SnippetColorItem.KeywordItems);
		else if (optKeywordsNoColor.Checked)
			TorbeLio.SetColor(SnippetColorItem.KeywordItems, default(System.Drawing.Color));
		else if (optKeywordsOther.Checked)
			TorbeLio.SetColor(SnippetColorItem.KeywordItems, (System.Drawing.Color)cboKeywordColor.SelectedItem);

		if (optTypesDefault.Checked)
			TorbeLio.ResetColor(SnippetColorItem.TypeItems);
		else if (optTypesNoColor.Checked)
			TorbeLio.SetColor(SnippetColorItem.TypeItems, default(System.Drawing.Color));
		else if (optTypesOther.Checked)
			TorbeLio.SetColor(SnippetColorItem.TypeItems, (System.Drawing.Color)cboTypeColor.SelectedItem);

		if (optCommentsDefault.Checked)
			TorbeLio.ResetColor(SnippetColorItem.CommentItems);
		else if (optCommentsNoColor.Checked)
			TorbeLio.SetColor(SnippetColorItem.CommentItems, default(System.Drawing.Color));
		else if (optCommentsOther.Checked)
			TorbeLio.SetColor(SnippetColorItem.CommentItems, (System.Drawing.Color)cboCommentColor.SelectedItem);

		if (optStringLiteralsDefault.Checked)
			TorbeLio.ResetColor(SnippetColorItem.StringLiteralItems);
		else if (optStringLiteralsNoColor.Checked)
			TorbeLio.SetColor(SnippetColorItem.StringLiteralItems, default(System.Drawing.Color));
		else if (optStringLiteralsOther.Checked)
			TorbeLio.SetColor(SnippetColorItem.StringLiteralItems, (System.Drawing.Color)cboStringLiteralColor.SelectedItem);

		// Set before Close so a caller using ShowDialog receives OK.
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	/// <summary>
	/// All three keyword radio handlers call the same method, which reads the current Checked
	/// states, so it does not matter which button raised the event.
	/// </summary>
	private void optKeywordsOther_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateKeywordColor();
	}

	private void optKeywordsDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateKeywordColor();
	}

	private void optKeywordsNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateKeywordColor();
	}

	/// <summary>
	/// Keeps the preview in step with the combo, including changes made in code by
	/// UpdateKeywordColor and the constructor.
	/// </summary>
	private void cboKeywordColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		lblKeywordExample.ForeColor = (System.Drawing.Color)cboKeywordColor.SelectedItem;
	}

	/// <summary>
	/// Enables the combo only for Other and sets the preview to match whichever radio button is
	/// checked.
	/// </summary>
	private void UpdateKeywordColor()
	{
		cboKeywordColor.Enabled = optKeywordsOther.Checked;

		if (optKeywordsOther.Checked)
		{
			// Each time Other is chosen, the combo is set to the default colour as its starting
			// pick, so an earlier custom pick in the combo is not kept.
			cboKeywordColor.SelectedItem = TorbeLio.GetDefaultColor(SnippetColorItem.KeywordItems);
			lblKeywordExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.KeywordItems);
		}
		else if (optKeywordsDefault.Checked)
		{
			lblKeywordExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.KeywordItems);
		}
		else if (optKeywordsNoColor.Checked)
		{
			// None previews an empty Color on the label.
			lblKeywordExample.ForeColor = default(System.Drawing.Color);
		}
	}

	/// <summary>
	/// The types handlers follow the keyword pattern, routing every radio change through
	/// UpdateTypeColor.
	/// </summary>
	private void optTypesDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateTypeColor();
	}

	private void optTypesNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateTypeColor();
	}

	private void optTypesOther_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateTypeColor();
	}

	private void cboTypeColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		lblTypeExample.ForeColor = (System.Drawing.Color)cboTypeColor.SelectedItem;
	}

	/// <summary>
	/// Same rules as UpdateKeywordColor, applied to the types tab and SnippetColorItem.TypeItems.
	/// </summary>
	private void UpdateTypeColor()
	{
		cboTypeColor.Enabled = optTypesOther.Checked;

		if (optTypesOther.Checked)
		{
			cboTypeColor.SelectedItem = TorbeLio.GetDefaultColor(SnippetColorItem.TypeItems);
			lblTypeExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.TypeItems);
		}
		else if (optTypesDefault.Checked)
		{
			lblTypeExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.TypeItems);
		}
		else if (optTypesNoColor.Checked)
		{
			lblTypeExample.ForeColor = default(System.Drawing.Color);
		}
	}

	/// <summary>
	/// The comments handlers follow the keyword pattern, routing every radio change through
	/// UpdateCommentColor.
	/// </summary>
	private void optCommentsDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateCommentColor();
	}

	private void optCommentsNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateCommentColor();
	}

	private void optCommentsOther_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateCommentColor();
	}

	private void cboCommentColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		lblCommentExample.ForeColor = (System.Drawing.Color)cboCommentColor.SelectedItem;
	}

	/// <summary>
	/// Same rules as UpdateKeywordColor, applied to the comments tab and
	/// SnippetColorItem.CommentItems.
	/// </summary>
	private void UpdateCommentColor()
	{
		cboCommentColor.Enabled = optCommentsOther.Checked;

		if (optCommentsOther.Checked)
		{
			cboCommentColor.SelectedItem = TorbeLio.GetDefaultColor(SnippetColorItem.CommentItems);
			lblCommentExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.CommentItems);
		}
		else if (optCommentsDefault.Checked)
		{
			lblCommentExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.CommentItems);
		}
		else if (optCommentsNoColor.Checked)
		{
			lblCommentExample.ForeColor = default(System.Drawing.Color);
		}
	}

	/// <summary>
	/// The string-literal handlers follow the keyword pattern, routing every radio change through
	/// UpdateStringLiteralColor.
	/// </summary>
	private void optStringLiteralsDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateStringLiteralColor();
	}

	private void optStringLiteralsNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateStringLiteralColor();
	}

	private void optStringLiteralsOther_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateStringLiteralColor();
	}

	private void cboStringLiteralColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		lblStringLiteralExample.ForeColor = (System.Drawing.Color)cboStringLiteralColor.SelectedItem;
	}

	/// <summary>
	/// Same rules as UpdateKeywordColor, applied to the string-literal tab and
	/// SnippetColorItem.StringLiteralItems.
	/// </summary>
	private void UpdateStringLiteralColor()
	{
		cboStringLiteralColor.Enabled = optStringLiteralsOther.Checked;

		if (optStringLiteralsOther.Checked)
		{
			cboStringLiteralColor.SelectedItem = TorbeLio.GetDefaultColor(SnippetColorItem.StringLiteralItems);
			lblStringLiteralExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.StringLiteralItems);
		}
		else if (optStringLiteralsDefault.Checked)
		{
			lblStringLiteralExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.StringLiteralItems);
		}
		else if (optStringLiteralsNoColor.Checked)
		{
			lblStringLiteralExample.ForeColor = default(System.Drawing.Color);
		}
	}

	/// <summary>
	/// The preprocessor handlers follow the keyword pattern, even though their page is removed from
	/// the tab control by the constructor.
	/// </summary>
	private void optPreprocessorDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdatePreprocessorColor();
	}

	private void optPreprocessorNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdatePreprocessorColor();
	}

	private void optPreprocessorOther_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdatePreprocessorColor();
	}

	private void cboPreprocessorColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		lblPreprocessorExample.ForeColor = (System.Drawing.Color)cboPreprocessorColor.SelectedItem;
	}

	/// <summary>
	/// Works like UpdateKeywordColor for SnippetColorItem.PreprocessorTermItems. Its combo holds no
	/// items because the constructor fills only four lists.
	/// </summary>
	private void UpdatePreprocessorColor()
	{
		cboPreprocessorColor.Enabled = optPreprocessorOther.Checked;

		if (optPreprocessorOther.Checked)
		{
			cboPreprocessorColor.SelectedItem = TorbeLio.GetDefaultColor(SnippetColorItem.PreprocessorTermItems);
			lblPreprocessorExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.PreprocessorTermItems);
		}
		else if (optPreprocessorDefault.Checked)
		{
			lblPreprocessorExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.PreprocessorTermItems);
		}
		else if (optPreprocessorNoColor.Checked)
		{
			lblPreprocessorExample.ForeColor = default(System.Drawing.Color);
		}
	}

	/// <summary>
	/// The include-file handlers follow the keyword pattern for a page that the constructor also
	/// removes.
	/// </summary>
	private void optIncludeFilesOrModuleNamesDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateIncludeFilesOrModuleNamesColor();
	}

	private void optIncludeFilesOrModuleNamesNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateIncludeFilesOrModuleNamesColor();
	}

	private void optIncludeFilesOrModuleNamesOther_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateIncludeFilesOrModuleNamesColor();
	}

	private void cboIncludeFilesOrModuleNamesColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		lblIncludeFilesOrModuleNamesExample.ForeColor = (System.Drawing.Color)cboIncludeFilesOrModuleNamesColor.SelectedItem;
	}

	/// <summary>
	/// Works like UpdateKeywordColor for SnippetColorItem.IncludeFilesOrModuleNames, against a
	/// combo the constructor leaves empty.
	/// </summary>
	private void UpdateIncludeFilesOrModuleNamesColor()
	{
		cboIncludeFilesOrModuleNamesColor.Enabled = optIncludeFilesOrModuleNamesOther.Checked;

		if (optIncludeFilesOrModuleNamesOther.Checked)
		{
			cboIncludeFilesOrModuleNamesColor.SelectedItem = TorbeLio.GetDefaultColor(SnippetColorItem.IncludeFilesOrModuleNames);
			lblIncludeFilesOrModuleNamesExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.IncludeFilesOrModuleNames);
		}
		else if (optIncludeFilesOrModuleNamesDefault.Checked)
		{
			lblIncludeFilesOrModuleNamesExample.ForeColor = TorbeLio.GetDefaultColor(SnippetColorItem.IncludeFilesOrModuleNames);
		}
		else if (optIncludeFilesOrModuleNamesNoColor.Checked)
		{
			lblIncludeFilesOrModuleNamesExample.ForeColor = default(System.Drawing.Color);
		}
	}

	/// <summary>
	/// Releases the designer container when disposing is true, then passes the call on to the base
	/// class.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
				components.Dispose();
		}

		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
		/// <summary>
		/// Builds all six tab pages and wires every CheckedChanged and SelectedIndexChanged
		/// handler. Because of this wiring, the constructor's later Checked and SelectedItem
		/// assignments raise those handlers. AcceptButton is OK, so Enter runs cmdOK_Click.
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
			this.cmdCancel.Location = new System.Drawing.Point(378, 191);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(90, 32);
			this.cmdCancel.TabIndex = 8;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += this.cmdCancel_Click;
			//
			// cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(283, 191);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(90, 32);
			this.cmdOK.TabIndex = 7;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += cmdOK_Click;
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
			this.tabKeywords.Location = new System.Drawing.Point(4, 28);
			this.tabKeywords.Name = "tabKeywords";
			this.tabKeywords.Padding = new System.Windows.Forms.Padding(3);
			this.tabKeywords.Size = new System.Drawing.Size(452, 140);
			this.tabKeywords.TabIndex = 0;
			this.tabKeywords.Text = "Keywords";
			//
			// lblKeywordExample
			//
			this.lblKeywordExample.BackColor = System.Drawing.SystemColors.Window;
			this.lblKeywordExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblKeywordExample.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.cboKeywordColor.Size = new System.Drawing.Size(169, 24);
			this.cboKeywordColor.TabIndex = 9;
			this.cboKeywordColor.SelectedIndexChanged += this.cboKeywordColor_SelectedIndexChanged;
			//
			// optKeywordsOther
			//
			this.optKeywordsOther.Location = new System.Drawing.Point(12, 94);
			this.optKeywordsOther.Name = "optKeywordsOther";
			this.optKeywordsOther.Size = new System.Drawing.Size(119, 24);
			this.optKeywordsOther.TabIndex = 8;
			this.optKeywordsOther.Text = "Other";
			this.optKeywordsOther.UseVisualStyleBackColor = true;
			this.optKeywordsOther.CheckedChanged += this.optKeywordsOther_CheckedChanged;
			//
			// optKeywordsNoColor
			//
			this.optKeywordsNoColor.Location = new System.Drawing.Point(12, 69);
			this.optKeywordsNoColor.Name = "optKeywordsNoColor";
			this.optKeywordsNoColor.Size = new System.Drawing.Size(130, 24);
			this.optKeywordsNoColor.TabIndex = 7;
			this.optKeywordsNoColor.Text = "None";
			this.optKeywordsNoColor.UseVisualStyleBackColor = true;
			this.optKeywordsNoColor.CheckedChanged += this.optKeywordsNoColor_CheckedChanged;
			//
			// optKeywordsDefault
			//
			this.optKeywordsDefault.Location = new System.Drawing.Point(12, 44);
			this.optKeywordsDefault.Name = "optKeywordsDefault";
			this.optKeywordsDefault.Size = new System.Drawing.Size(244, 24);
			this.optKeywordsDefault.TabIndex = 6;
			this.optKeywordsDefault.Text = "Default";
			this.optKeywordsDefault.UseVisualStyleBackColor = true;
			this.optKeywordsDefault.CheckedChanged += this.optKeywordsDefault_CheckedChanged;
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
			this.tabTypes.Location = new System.Drawing.Point(4, 28);
			this.tabTypes.Name = "tabTypes";
			this.tabTypes.Padding = new System.Windows.Forms.Padding(3);
			this.tabTypes.Size = new System.Drawing.Size(452, 140);
			this.tabTypes.TabIndex = 1;
			this.tabTypes.Text = "Types";
			//
			// lblTypeExample
			//
			this.lblTypeExample.BackColor = System.Drawing.SystemColors.Window;
			this.lblTypeExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTypeExample.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.cboTypeColor.Size = new System.Drawing.Size(169, 24);
			this.cboTypeColor.TabIndex = 9;
			this.cboTypeColor.SelectedIndexChanged += this.cboTypeColor_SelectedIndexChanged;
			//
			// optTypesOther
			//
			this.optTypesOther.Location = new System.Drawing.Point(12, 94);
			this.optTypesOther.Name = "optTypesOther";
			this.optTypesOther.Size = new System.Drawing.Size(119, 24);
			this.optTypesOther.TabIndex = 8;
			this.optTypesOther.Text = "Other";
			this.optTypesOther.UseVisualStyleBackColor = true;
			this.optTypesOther.CheckedChanged += this.optTypesOther_CheckedChanged;
			//
			// optTypesNoColor
			//
			this.optTypesNoColor.Location = new System.Drawing.Point(12, 69);
			this.optTypesNoColor.Name = "optTypesNoColor";
			this.optTypesNoColor.Size = new System.Drawing.Size(137, 24);
			this.optTypesNoColor.TabIndex = 7;
			this.optTypesNoColor.Text = "None";
			this.optTypesNoColor.UseVisualStyleBackColor = true;
			this.optTypesNoColor.CheckedChanged += this.optTypesNoColor_CheckedChanged;
			//
			// optTypesDefault
			//
			this.optTypesDefault.Location = new System.Drawing.Point(12, 44);
			this.optTypesDefault.Name = "optTypesDefault";
			this.optTypesDefault.Size = new System.Drawing.Size(244, 24);
			this.optTypesDefault.TabIndex = 6;
			this.optTypesDefault.Text = "Default";
			this.optTypesDefault.UseVisualStyleBackColor = true;
			this.optTypesDefault.CheckedChanged += this.optTypesDefault_CheckedChanged;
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
			this.tabComments.Location = new System.Drawing.Point(4, 28);
			this.tabComments.Name = "tabComments";
			this.tabComments.Size = new System.Drawing.Size(452, 140);
			this.tabComments.TabIndex = 2;
			this.tabComments.Text = "Comments";
			//
			// lblCommentExample
			//
			this.lblCommentExample.BackColor = System.Drawing.SystemColors.Window;
			this.lblCommentExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCommentExample.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.cboCommentColor.Size = new System.Drawing.Size(169, 24);
			this.cboCommentColor.TabIndex = 9;
			this.cboCommentColor.SelectedIndexChanged += this.cboCommentColor_SelectedIndexChanged;
			//
			// optCommentsOther
			//
			this.optCommentsOther.Location = new System.Drawing.Point(12, 94);
			this.optCommentsOther.Name = "optCommentsOther";
			this.optCommentsOther.Size = new System.Drawing.Size(119, 24);
			this.optCommentsOther.TabIndex = 8;
			this.optCommentsOther.Text = "Other";
			this.optCommentsOther.UseVisualStyleBackColor = true;
			this.optCommentsOther.CheckedChanged += this.optCommentsOther_CheckedChanged;
			//
			// optCommentsNoColor
			//
			this.optCommentsNoColor.Location = new System.Drawing.Point(12, 69);
			this.optCommentsNoColor.Name = "optCommentsNoColor";
			this.optCommentsNoColor.Size = new System.Drawing.Size(137, 24);
			this.optCommentsNoColor.TabIndex = 7;
			this.optCommentsNoColor.Text = "None";
			this.optCommentsNoColor.UseVisualStyleBackColor = true;
			this.optCommentsNoColor.CheckedChanged += this.optCommentsNoColor_CheckedChanged;
			//
			// optCommentsDefault
			//
			this.optCommentsDefault.Location = new System.Drawing.Point(12, 44);
			this.optCommentsDefault.Name = "optCommentsDefault";
			this.optCommentsDefault.Size = new System.Drawing.Size(244, 24);
			this.optCommentsDefault.TabIndex = 6;
			this.optCommentsDefault.Text = "Default";
			this.optCommentsDefault.UseVisualStyleBackColor = true;
			this.optCommentsDefault.CheckedChanged += this.optCommentsDefault_CheckedChanged;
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
			this.tabStringLiterals.Location = new System.Drawing.Point(4, 28);
			this.tabStringLiterals.Name = "tabStringLiterals";
			this.tabStringLiterals.Size = new System.Drawing.Size(452, 140);
			this.tabStringLiterals.TabIndex = 3;
			this.tabStringLiterals.Text = "String Literals";
			//
			// lblStringLiteralExample
			//
			this.lblStringLiteralExample.BackColor = System.Drawing.SystemColors.Window;
			this.lblStringLiteralExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblStringLiteralExample.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.cboStringLiteralColor.Size = new System.Drawing.Size(169, 24);
			this.cboStringLiteralColor.TabIndex = 9;
			this.cboStringLiteralColor.SelectedIndexChanged += this.cboStringLiteralColor_SelectedIndexChanged;
			//
			// optStringLiteralsOther
			//
			this.optStringLiteralsOther.Location = new System.Drawing.Point(12, 94);
			this.optStringLiteralsOther.Name = "optStringLiteralsOther";
			this.optStringLiteralsOther.Size = new System.Drawing.Size(119, 24);
			this.optStringLiteralsOther.TabIndex = 8;
			this.optStringLiteralsOther.Text = "Other";
			this.optStringLiteralsOther.UseVisualStyleBackColor = true;
			this.optStringLiteralsOther.CheckedChanged += this.optStringLiteralsOther_CheckedChanged;
			//
			// optStringLiteralsNoColor
			//
			this.optStringLiteralsNoColor.Location = new System.Drawing.Point(12, 69);
			this.optStringLiteralsNoColor.Name = "optStringLiteralsNoColor";
			this.optStringLiteralsNoColor.Size = new System.Drawing.Size(137, 24);
			this.optStringLiteralsNoColor.TabIndex = 7;
			this.optStringLiteralsNoColor.Text = "None";
			this.optStringLiteralsNoColor.UseVisualStyleBackColor = true;
			this.optStringLiteralsNoColor.CheckedChanged += this.optStringLiteralsNoColor_CheckedChanged;
			//
			// optStringLiteralsDefault
			//
			this.optStringLiteralsDefault.Location = new System.Drawing.Point(12, 44);
			this.optStringLiteralsDefault.Name = "optStringLiteralsDefault";
			this.optStringLiteralsDefault.Size = new System.Drawing.Size(244, 24);
			this.optStringLiteralsDefault.TabIndex = 6;
			this.optStringLiteralsDefault.Text = "Default";
			this.optStringLiteralsDefault.UseVisualStyleBackColor = true;
			this.optStringLiteralsDefault.CheckedChanged += this.optStringLiteralsDefault_CheckedChanged;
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
			this.tabPreprocessor.Location = new System.Drawing.Point(4, 28);
			this.tabPreprocessor.Name = "tabPreprocessor";
			this.tabPreprocessor.Size = new System.Drawing.Size(452, 140);
			this.tabPreprocessor.TabIndex = 4;
			this.tabPreprocessor.Text = "Preprocessor";
			//
			// lblPreprocessorExample
			//
			this.lblPreprocessorExample.BackColor = System.Drawing.SystemColors.Window;
			this.lblPreprocessorExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPreprocessorExample.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.cboPreprocessorColor.Size = new System.Drawing.Size(169, 24);
			this.cboPreprocessorColor.TabIndex = 9;
			this.cboPreprocessorColor.SelectedIndexChanged += this.cboPreprocessorColor_SelectedIndexChanged;
			//
			// optPreprocessorOther
			//
			this.optPreprocessorOther.Location = new System.Drawing.Point(12, 94);
			this.optPreprocessorOther.Name = "optPreprocessorOther";
			this.optPreprocessorOther.Size = new System.Drawing.Size(119, 24);
			this.optPreprocessorOther.TabIndex = 8;
			this.optPreprocessorOther.Text = "Other";
			this.optPreprocessorOther.UseVisualStyleBackColor = true;
			this.optPreprocessorOther.CheckedChanged += this.optPreprocessorOther_CheckedChanged;
			//
			// optPreprocessorNoColor
			//
			this.optPreprocessorNoColor.Location = new System.Drawing.Point(12, 69);
			this.optPreprocessorNoColor.Name = "optPreprocessorNoColor";
			this.optPreprocessorNoColor.Size = new System.Drawing.Size(137, 24);
			this.optPreprocessorNoColor.TabIndex = 7;
			this.optPreprocessorNoColor.Text = "None";
			this.optPreprocessorNoColor.UseVisualStyleBackColor = true;
			this.optPreprocessorNoColor.CheckedChanged += this.optPreprocessorNoColor_CheckedChanged;
			//
			// optPreprocessorDefault
			//
			this.optPreprocessorDefault.Location = new System.Drawing.Point(12, 44);
			this.optPreprocessorDefault.Name = "optPreprocessorDefault";
			this.optPreprocessorDefault.Size = new System.Drawing.Size(244, 24);
			this.optPreprocessorDefault.TabIndex = 6;
			this.optPreprocessorDefault.Text = "Default";
			this.optPreprocessorDefault.UseVisualStyleBackColor = true;
			this.optPreprocessorDefault.CheckedChanged += this.optPreprocessorDefault_CheckedChanged;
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
			this.tabIncludeFilesAndModuleNames.Location = new System.Drawing.Point(4, 28);
			this.tabIncludeFilesAndModuleNames.Name = "tabIncludeFilesAndModuleNames";
			this.tabIncludeFilesAndModuleNames.Size = new System.Drawing.Size(452, 140);
			this.tabIncludeFilesAndModuleNames.TabIndex = 5;
			this.tabIncludeFilesAndModuleNames.Text = "Include Files & Module Names";
			//
			// lblIncludeFilesOrModuleNamesExample
			//
			this.lblIncludeFilesOrModuleNamesExample.BackColor = System.Drawing.SystemColors.Window;
			this.lblIncludeFilesOrModuleNamesExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblIncludeFilesOrModuleNamesExample.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.cboIncludeFilesOrModuleNamesColor.Size = new System.Drawing.Size(169, 24);
			this.cboIncludeFilesOrModuleNamesColor.TabIndex = 9;
			this.cboIncludeFilesOrModuleNamesColor.SelectedIndexChanged += this.cboIncludeFilesOrModuleNamesColor_SelectedIndexChanged;
			//
			// optIncludeFilesOrModuleNamesOther
			//
			this.optIncludeFilesOrModuleNamesOther.Location = new System.Drawing.Point(12, 94);
			this.optIncludeFilesOrModuleNamesOther.Name = "optIncludeFilesOrModuleNamesOther";
			this.optIncludeFilesOrModuleNamesOther.Size = new System.Drawing.Size(119, 24);
			this.optIncludeFilesOrModuleNamesOther.TabIndex = 8;
			this.optIncludeFilesOrModuleNamesOther.Text = "Other";
			this.optIncludeFilesOrModuleNamesOther.UseVisualStyleBackColor = true;
			this.optIncludeFilesOrModuleNamesOther.CheckedChanged += this.optIncludeFilesOrModuleNamesOther_CheckedChanged;
			//
			// optIncludeFilesOrModuleNamesNoColor
			//
			this.optIncludeFilesOrModuleNamesNoColor.Location = new System.Drawing.Point(12, 69);
			this.optIncludeFilesOrModuleNamesNoColor.Name = "optIncludeFilesOrModuleNamesNoColor";
			this.optIncludeFilesOrModuleNamesNoColor.Size = new System.Drawing.Size(137, 24);
			this.optIncludeFilesOrModuleNamesNoColor.TabIndex = 7;
			this.optIncludeFilesOrModuleNamesNoColor.Text = "None";
			this.optIncludeFilesOrModuleNamesNoColor.UseVisualStyleBackColor = true;
			this.optIncludeFilesOrModuleNamesNoColor.CheckedChanged += this.optIncludeFilesOrModuleNamesNoColor_CheckedChanged;
			//
			// optIncludeFilesOrModuleNamesDefault
			//
			this.optIncludeFilesOrModuleNamesDefault.Location = new System.Drawing.Point(12, 44);
			this.optIncludeFilesOrModuleNamesDefault.Name = "optIncludeFilesOrModuleNamesDefault";
			this.optIncludeFilesOrModuleNamesDefault.Size = new System.Drawing.Size(244, 24);
			this.optIncludeFilesOrModuleNamesDefault.TabIndex = 6;
			this.optIncludeFilesOrModuleNamesDefault.Text = "Default";
			this.optIncludeFilesOrModuleNamesDefault.UseVisualStyleBackColor = true;
			this.optIncludeFilesOrModuleNamesDefault.CheckedChanged += this.optIncludeFilesOrModuleNamesDefault_CheckedChanged;
			//
			// frmSnippetSyntaxColors
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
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
	#endregion
}
