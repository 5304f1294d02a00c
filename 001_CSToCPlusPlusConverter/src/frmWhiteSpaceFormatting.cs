/*
 * Presents the white-space formatting settings as a tabbed dialog. It copies stored Options values
 * into the controls, shows read-only preview text for each group, and writes the controls back
 * only when OK is pressed. The constructor first removes tabs that do not apply to the current App
 * source and target. It then fills each group while that group's loading flag is set, so the
 * CheckedChanged and ValueChanged events raised by the fill skip the preview rebuild, and it
 * rebuilds each preview once at the end. Handlers that enable or disable dependent controls still
 * run during loading, so the order in which a master checkbox and its sub-options are set matters.
 * Cancel closes without touching Options.
 */
namespace CSharpToCPlusPlus;
internal class frmWhiteSpaceFormatting : BaseForm
{
	/// <summary>
	/// Each of these six flags guards one preview method. Each is true only while the constructor
	/// fills that group's controls, and the matching Update method returns at once while it is set.
	/// Being readonly, they can be assigned only in the constructor, so after construction every
	/// flag stays false and every later control change rebuilds its preview.
	/// </summary>
	private readonly bool mblnLoadingBraces;
	private readonly bool mblnLoadingSpacing;
	private readonly bool mblnLoadingControlStatements;
	private readonly bool mblnLoadingMethodDeclarations;
	private readonly bool mblnLoadingMethodCalls;
	private readonly bool mblnLoadingStringConcatenation;

	/// <summary>
	/// selectedTab is an index into the tab list left after the tab removals below, not into the
	/// designer's full list. Passing -1 or any lower value leaves the designer's SelectedIndex of
	/// 0, which is the first remaining tab.
	/// </summary>
	public frmWhiteSpaceFormatting(int selectedTab)
	{
		this.InitializeComponent();
		this.Text = "White Space Formatting Options";
		// Removing a TabPage from TabPages only hides it; its controls still exist and can be read
		// and written. That is why later loads and saves can touch controls on removed tabs, and
		// why the line-ending radios are guarded by the same condition here, at load and at save.
		if (App.IsVBTarget || App.HasFixedLineEndings) {
			this.tabMain.TabPages.Remove(this.tabLineEndings);
		}
		if (!App.IsCppTarget) {
			this.tabMain.TabPages.Remove(this.tabPointers);
		}
		if (!App.IsCSharpSource && !App.IsVBSource) {
			this.tabMain.TabPages.Remove(this.tabLINQ);
		}
		// A VB target drops both the Braces and Spacing pages, but their checkboxes are still
		// loaded below and saved by SaveBracesOptions and SaveSpacingOptions on OK. As a result,
		// their stored values pass through unchanged.
		if (App.IsVBTarget) {
			this.tabMain.TabPages.Remove(this.tabBraces);
			this.tabMain.TabPages.Remove(this.tabSpacing);
		}
		// NumericUpDown rejects a Value outside its Minimum and Maximum with
		// ArgumentOutOfRangeException, so the stored TabSize must lie within the designer range of
		// 2 to 8. The same rule applies to every numeric load below: 2 to 10 for the minimum
		// condition or item counts, and 10 to 200 for the minimum line lengths.
		this.numTabSize.Value = Options.Formatting.TabSize;
		if (Options.Formatting.UseTabs) {
			this.optTabs.Checked = true;
		} else {
			this.optSpaces.Checked = true;
		}
		// The designer already checks optTabs, so when UseTabs is true the assignment above
		// changes nothing and optTabs_CheckedChanged never fires. This explicit call replaces the
		// label's placeholder text in that case.
		this.UpdateIndentLength();
		if (!App.IsVBTarget && !App.HasFixedLineEndings) {
			if (Options.Formatting.UseSlashNLineEndings) {
				this.optSlashN.Checked = true;
			} else {
				this.optSlashRSlashN.Checked = true;
			}
		}
		// This loads even when the Pointers tab was removed for a non-C++ target, and cmdOK_Click
		// saves it unconditionally, so a hidden choice keeps the stored value.
		if (Options.Pointers.PointerCharsAfterType) {
			this.optPointerCharsAfterType.Checked = true;
		} else {
			this.optPointerCharsBeforeName.Checked = true;
		}
		this.chkStartLINQQueriesOnNewLine.Checked = global::Options.WhiteSpace.StartLINQQueriesOnNewLine;
		this.chkBreakLINQQueriesOnKeywords.Checked = global::Options.WhiteSpace.BreakLINQQueriesOnKeywords;
		// These six braces handlers are attached here in code rather than in the designer. Each
		// one runs for the value changes made in the loading block that follows, and
		// UpdateBracesSchemaDisplay returns early while mblnLoadingBraces is set.
		this.chkRegardCommentsAsStatements.CheckedChanged += new System.EventHandler(this.chkRegardCommentsAsStatements_CheckedChanged);
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.CheckedChanged += new System.EventHandler(this.chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged);
		this.chkIndentBraces.CheckedChanged += new System.EventHandler(this.chkIndentBraces_CheckedChanged);
		this.optOpeningBracesOnSeparateLine.CheckedChanged += new System.EventHandler(this.optOpeningBracesOnSeparateLine_CheckedChanged);
		this.optOpeningBracesOnSameLine.CheckedChanged += new System.EventHandler(this.optOpeningBracesOnSameLine_CheckedChanged);
		this.chkRemoveBracesForSingleStatementBlocks.CheckedChanged += new System.EventHandler(this.chkRemoveBracesForSingleStatementBlocks_CheckedChanged);
		this.mblnLoadingBraces = true;
		// The two opening-brace radios share one container, so checking one clears the other. Each
		// of their handlers refreshes only when its own button becomes checked, which gives one
		// refresh per switch instead of two.
		this.optOpeningBracesOnSameLine.Checked = Options.CodeStyle.OpeningBracesOnSameLine;
		this.optOpeningBracesOnSeparateLine.Checked = !Options.CodeStyle.OpeningBracesOnSameLine;
		this.chkIndentBraces.Checked = Options.CodeStyle.IndentBraces;
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked = Options.CodeStyle.PlaceElseAndCatchOnSameLineAsClosingBrace;
		this.chkPlaceWhileOnSameLineAsClosingBrace.Checked = Options.CodeStyle.PlaceWhileOnSameLineAsClosingBrace;
		this.chkRemoveBracesForSingleStatementBlocks.Checked = Options.CodeStyle.RemoveBracesForSingleStatementBlocks;
		// When braces are kept, the designer default leaves
		// chkRemoveBracesForSingleStatementBlocks unchecked, so its handler never fires to set
		// Enabled. The else branch therefore disables the comments checkbox directly. When the
		// option is on, checking the box fires the handler, which enables it first.
		if (Options.CodeStyle.RemoveBracesForSingleStatementBlocks) {
			this.chkRegardCommentsAsStatements.Checked = Options.CodeStyle.RegardCommentsAsStatements;
		} else {
			this.chkRegardCommentsAsStatements.Enabled = false;
		}
		this.mblnLoadingBraces = false;
		// One refresh after loading reflects all five braces inputs together. The calls made by
		// handlers during loading were skipped by the flag.
		this.UpdateBracesSchemaDisplay();
		this.mblnLoadingSpacing = true;
		this.chkPadParenthesisContents.Checked = Options.CodeStyle.PadParenthesisContents;
		this.chkPadBraceInitializers.Checked = Options.CodeStyle.PadBraceInitializers;
		this.chkPadBracketContents.Checked = Options.CodeStyle.PadBracketContents;
		this.chkUseSpacesAroundUnaryOperators.Checked = Options.CodeStyle.UseSpacesAroundUnaryOperators;
		this.chkUseSpacesAroundBinaryOperators.Checked = Options.CodeStyle.UseSpacesAroundBinaryOperators;
		this.chkUseSpaceAfterKeywordsInControlFlow.Checked = Options.CodeStyle.UseSpaceAfterKeywordsInControlFlow;
		this.chkSpaceAfterCommentToken.Checked = Options.CodeStyle.SpaceAfterCommentToken;
		this.mblnLoadingSpacing = false;
		this.UpdateSpacingSchemaDisplay();
		this.mblnLoadingControlStatements = true;
		// Order matters here. Checking chkBreakControlStatements runs its designer-wired handler,
		// which enables the group, forces optLinesStartWithLogicalOps on and disables the indent
		// checkbox. The stored sub-option values are applied after that so the handler's resets do
		// not overwrite them.
		if (Options.Formatting.BreakControlStatements) {
			this.chkBreakControlStatements.Checked = true;
			if (Options.Formatting.LinesStartWithLogicalOps) {
				this.optLinesStartWithLogicalOps.Checked = true;
			} else {
				this.optLinesEndWithLogicalOps.Checked = true;
			}
			if (!App.IsVBTarget) {
				this.chkControlStructuresFirstConditionOnNewLine.Checked = Options.Formatting.ControlStructuresFirstConditionOnNewLine;
				// Checking the closing-parenthesis box fires its handler, which re-enables the
				// indent checkbox that the break handler just disabled. Only after that can the
				// indent value be set meaningfully.
				if (Options.Formatting.ControlStructuresClosingParenthesisOnNewLine) {
					this.chkControlStructuresClosingParenthesisOnNewLine.Checked = true;
					this.chkControlStructuresIndentClosingParenthesis.Checked = Options.Formatting.ControlStructuresIndentClosingParenthesis;
				} else {
					this.chkControlStructuresIndentClosingParenthesis.Enabled = false;
				}
			}
			if (Options.Formatting.ControlStructuresBothConditions) {
				this.optControlStructuresBothConditions.Checked = true;
			} else {
				this.optControlStructuresEitherCondition.Checked = true;
			}
		} else {
			// When breaking is off, the designer leaves the master checkbox unchecked and its
			// handler does not run, so the dependent controls are disabled here. The radios and
			// numeric boxes then keep their designer defaults, or the values loaded next.
			this.EnableControlStatementsControls(false);
		}
		// The numeric thresholds are loaded whatever the break setting is. This lets a disabled
		// group still show, preview and save its stored limits.
		this.numControlStructuresMinimumConditions.Value = Options.Formatting.ControlStructuresMinimumConditions;
		this.numControlStructuresMinimumLineLength.Value = Options.Formatting.ControlStructuresMinimumLineLength;
		this.mblnLoadingControlStatements = false;
		this.UpdateControlHeadersSchemaDisplay();
		if (App.IsVBTarget) {
			// VB targets hide the three parenthesis and first-condition checkboxes and shift the
			// controls below them upward. With the designer height of 24 for each checkbox, offset
			// is 24 + 24 + 24 - 10 = 62. For example, the minimum-conditions label moves from 179
			// to 117 and the panel from 170 to 108.
			int offset = this.chkControlStructuresFirstConditionOnNewLine.Height + this.chkControlStructuresClosingParenthesisOnNewLine.Height + this.chkControlStructuresIndentClosingParenthesis.Height - 10;
			this.chkControlStructuresFirstConditionOnNewLine.Visible = false;
			this.chkControlStructuresClosingParenthesisOnNewLine.Visible = false;
			this.chkControlStructuresIndentClosingParenthesis.Visible = false;
			this.lblControlStructuresMinimumConditions.Top -= offset;
			this.numControlStructuresMinimumConditions.Top -= offset;
			this.lblControlStructuresMinimumLineLength.Top -= offset;
			this.numControlStructuresMinimumLineLength.Top -= offset;
			this.panControlStructures.Top -= offset;
		}
		this.mblnLoadingMethodDeclarations = true;
		// This follows the same order as the control-statement group. The break handler enables
		// the group and disables the indent checkbox, then the closing-parenthesis checkbox
		// re-enables it through its own handler when the stored value is true. This handler does
		// not reset the both/either radios, so they are set directly afterwards.
		if (Options.Formatting.BreakMethodDeclarations) {
			this.chkBreakMethodDeclarations.Checked = true;
			this.chkMethodDeclarationsFirstItemOnNewLine.Checked = Options.Formatting.MethodDeclarationsFirstItemOnNewLine;
			if (Options.Formatting.MethodDeclarationsClosingParenthesisOnNewLine) {
				this.chkMethodDeclarationsClosingParenthesisOnNewLine.Checked = true;
				this.chkMethodDeclarationsIndentClosingParenthesis.Checked = Options.Formatting.MethodDeclarationsIndentClosingParenthesis;
			} else {
				this.chkMethodDeclarationsIndentClosingParenthesis.Enabled = false;
			}
			if (Options.Formatting.MethodDeclarationsBothConditions) {
				this.optMethodDeclarationsBothConditions.Checked = true;
			} else {
				this.optMethodDeclarationsEitherCondition.Checked = true;
			}
		} else {
			this.EnableMethodDeclarationsControls(false);
		}
		this.numMethodDeclarationsMinimumItems.Value = Options.Formatting.MethodDeclarationsMinimumItems;
		this.numMethodDeclarationsMinimumLineLength.Value = Options.Formatting.MethodDeclarationsMinimumLineLength;
		this.mblnLoadingMethodDeclarations = false;
		this.UpdateMethodDeclarationsSchemaDisplay();
		this.mblnLoadingMethodCalls = true;
		// This mirrors the method-declaration block exactly, using the method-call controls and
		// stored values.
		if (Options.Formatting.BreakMethodCalls) {
			this.chkBreakMethodCalls.Checked = true;
			this.chkMethodCallsFirstItemOnNewLine.Checked = Options.Formatting.MethodCallsFirstItemOnNewLine;
			if (Options.Formatting.MethodCallsClosingParenthesisOnNewLine) {
				this.chkMethodCallsClosingParenthesisOnNewLine.Checked = true;
				this.chkMethodCallsIndentClosingParenthesis.Checked = Options.Formatting.MethodCallsIndentClosingParenthesis;
			} else {
				this.chkMethodCallsIndentClosingParenthesis.Enabled = false;
			}
			if (Options.Formatting.MethodCallsBothConditions) {
				this.optMethodCallsBothConditions.Checked = true;
			} else {
				this.optMethodCallsEitherCondition.Checked = true;
			}
		} else {
			this.EnableMethodCallsControls(false);
		}
		this.numMethodCallsMinimumItems.Value = Options.Formatting.MethodCallsMinimumItems;
		this.numMethodCallsMinimumLineLength.Value = Options.Formatting.MethodCallsMinimumLineLength;
		this.mblnLoadingMethodCalls = false;
		this.UpdateMethodCallsSchemaDisplay();
		this.mblnLoadingStringConcatenation = true;
		// The break handler for string concatenation only enables the three related controls. No
		// other state needs to be re-applied after it runs, so the start/end radio is simply set
		// to the stored choice.
		if (Options.Formatting.BreakStringLiteralConcatenation) {
			this.chkBreakStringLiteralConcatenation.Checked = true;
			if (Options.Formatting.LinesStartWithConcatenationOperator) {
				this.optLinesStartWithConcatenationOperator.Checked = true;
			} else {
				this.optLinesEndWithConcatenationOperator.Checked = true;
			}
		} else {
			this.EnableStringConcatenationControls(false);
		}
		this.numStringConcatenationMinimumLineLength.Value = Options.Formatting.StringConcatenationMinimumLineLength;
		this.mblnLoadingStringConcatenation = false;
		this.UpdateStringConcatenationSchemaDisplay();
		if (selectedTab > -1) {
			this.tabMain.SelectedIndex = selectedTab;
		}
	}

	/// <summary>
	/// This builds the braces preview from the current, unsaved control states rather than from
	/// Options, so it shows what OK would save. The do-while checkbox is not one of the inputs, so
	/// changing it leaves the preview unchanged. The comments-as-statements state is passed even
	/// while that box is disabled.
	/// </summary>
	private void UpdateBracesSchemaDisplay()
	{
	   if (this.mblnLoadingBraces) {
		   return;
	   }
		this.txtBracesScheme.Text = Options.CodeStyle.GetBracesSchema(this.chkIndentBraces.Checked, this.optOpeningBracesOnSameLine.Checked, this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked, this.chkRemoveBracesForSingleStatementBlocks.Checked, this.chkRegardCommentsAsStatements.Checked);
	}

	/// <summary>
	/// This builds the spacing preview from all seven spacing checkboxes, each of which has a
	/// designer-wired handler that calls back here.
	/// </summary>
	private void UpdateSpacingSchemaDisplay()
	{
	   if (this.mblnLoadingSpacing) {
		   return;
	   }
		this.txtSelectedScheme.Text = Options.CodeStyle.GetSpacingSchema(this.chkPadParenthesisContents.Checked, this.chkPadBraceInitializers.Checked, this.chkPadBracketContents.Checked, this.chkUseSpacesAroundUnaryOperators.Checked, this.chkUseSpacesAroundBinaryOperators.Checked, this.chkUseSpaceAfterKeywordsInControlFlow.Checked, this.chkSpaceAfterCommentToken.Checked);
	}

	/// <summary>
	/// Writes the braces controls into Options.CodeStyle. RegardCommentsAsStatements depends on
	/// RemoveBracesForSingleStatementBlocks, which is why that option is assigned first and read
	/// back on the next line.
	/// </summary>
	private void SaveBracesOptions()
	{
		Options.CodeStyle.OpeningBracesOnSameLine = this.optOpeningBracesOnSameLine.Checked;
		Options.CodeStyle.IndentBraces = this.chkIndentBraces.Checked;
		Options.CodeStyle.PlaceElseAndCatchOnSameLineAsClosingBrace = this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked;
		Options.CodeStyle.PlaceWhileOnSameLineAsClosingBrace = this.chkPlaceWhileOnSameLineAsClosingBrace.Checked;
		Options.CodeStyle.RemoveBracesForSingleStatementBlocks = this.chkRemoveBracesForSingleStatementBlocks.Checked;
		// A comments-as-statements value is kept only while brace removal is on; otherwise it is
		// stored as false, whatever the disabled checkbox shows.
		if (Options.CodeStyle.RemoveBracesForSingleStatementBlocks) {
			Options.CodeStyle.RegardCommentsAsStatements = this.chkRegardCommentsAsStatements.Checked;
		} else {
			Options.CodeStyle.RegardCommentsAsStatements = false;
		}
	}

	private void SaveSpacingOptions()
	{
		Options.CodeStyle.PadParenthesisContents = this.chkPadParenthesisContents.Checked;
		Options.CodeStyle.PadBraceInitializers = this.chkPadBraceInitializers.Checked;
		Options.CodeStyle.PadBracketContents = this.chkPadBracketContents.Checked;
		Options.CodeStyle.UseSpacesAroundUnaryOperators = this.chkUseSpacesAroundUnaryOperators.Checked;
		Options.CodeStyle.UseSpacesAroundBinaryOperators = this.chkUseSpacesAroundBinaryOperators.Checked;
		Options.CodeStyle.UseSpaceAfterKeywordsInControlFlow = this.chkUseSpaceAfterKeywordsInControlFlow.Checked;
		Options.CodeStyle.SpaceAfterCommentToken = this.chkSpaceAfterCommentToken.Checked;
	}

	/// <summary>
	/// Writes the indentation choices into Options.Formatting. The decimal-to-int cast is exact
	/// because numTabSize has no decimal places and is limited to 2 through 8.
	/// </summary>
	private void SaveIndentationOptions()
	{
		Options.Formatting.TabSize = (int)this.numTabSize.Value;
		Options.Formatting.UseTabs = this.optTabs.Checked;
	}

	/// <summary>
	/// Closes without writing anything. Because the designer sets this button's DialogResult to
	/// Cancel and makes it the form's CancelButton, the caller sees Cancel from the button or from
	/// the Escape key.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Saves every tab, including tabs removed from view, so settings that do not apply to the
	/// current source or target are written back with their loaded values. It then sets
	/// DialogResult to OK before closing so a modal caller can tell that the values were applied.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		this.SaveIndentationOptions();
		this.SaveBracesOptions();
		this.SaveSpacingOptions();
		Options.Pointers.PointerCharsAfterType = this.optPointerCharsAfterType.Checked;
		global::Options.WhiteSpace.StartLINQQueriesOnNewLine = this.chkStartLINQQueriesOnNewLine.Checked;
		global::Options.WhiteSpace.BreakLINQQueriesOnKeywords = this.chkBreakLINQQueriesOnKeywords.Checked;
		// This mirrors the load step. When the line-endings tab is removed, the radio buttons were
		// never loaded, so the stored value is left unchanged.
		if (!App.IsVBTarget && !App.HasFixedLineEndings) {
			Options.Formatting.UseSlashNLineEndings = this.optSlashN.Checked;
		}
		// Dependent options are saved whether or not their group's break checkbox is on, so values
		// in disabled controls are written back unchanged. Only the three VB-hidden
		// control-statement checkboxes are skipped, matching the load step.
		Options.Formatting.BreakControlStatements = this.chkBreakControlStatements.Checked;
		Options.Formatting.LinesStartWithLogicalOps = this.optLinesStartWithLogicalOps.Checked;
		if (!App.IsVBTarget) {
			Options.Formatting.ControlStructuresFirstConditionOnNewLine = this.chkControlStructuresFirstConditionOnNewLine.Checked;
			Options.Formatting.ControlStructuresClosingParenthesisOnNewLine = this.chkControlStructuresClosingParenthesisOnNewLine.Checked;
			Options.Formatting.ControlStructuresIndentClosingParenthesis = this.chkControlStructuresIndentClosingParenthesis.Checked;
		}
		Options.Formatting.ControlStructuresMinimumConditions = (int)this.numControlStructuresMinimumConditions.Value;
		Options.Formatting.ControlStructuresMinimumLineLength = (int)this.numControlStructuresMinimumLineLength.Value;
		Options.Formatting.ControlStructuresBothConditions = this.optControlStructuresBothConditions.Checked;
		Options.Formatting.BreakMethodDeclarations = this.chkBreakMethodDeclarations.Checked;
		Options.Formatting.MethodDeclarationsFirstItemOnNewLine = this.chkMethodDeclarationsFirstItemOnNewLine.Checked;
		Options.Formatting.MethodDeclarationsClosingParenthesisOnNewLine = this.chkMethodDeclarationsClosingParenthesisOnNewLine.Checked;
		Options.Formatting.MethodDeclarationsIndentClosingParenthesis = this.chkMethodDeclarationsIndentClosingParenthesis.Checked;
		Options.Formatting.MethodDeclarationsMinimumItems = (int)this.numMethodDeclarationsMinimumItems.Value;
		Options.Formatting.MethodDeclarationsMinimumLineLength = (int)this.numMethodDeclarationsMinimumLineLength.Value;
		Options.Formatting.MethodDeclarationsBothConditions = this.optMethodDeclarationsBothConditions.Checked;
		Options.Formatting.BreakMethodCalls = this.chkBreakMethodCalls.Checked;
		Options.Formatting.MethodCallsFirstItemOnNewLine = this.chkMethodCallsFirstItemOnNewLine.Checked;
		Options.Formatting.MethodCallsClosingParenthesisOnNewLine = this.chkMethodCallsClosingParenthesisOnNewLine.Checked;
		Options.Formatting.MethodCallsIndentClosingParenthesis = this.chkMethodCallsIndentClosingParenthesis.Checked;
		Options.Formatting.MethodCallsMinimumItems = (int)this.numMethodCallsMinimumItems.Value;
		Options.Formatting.MethodCallsMinimumLineLength = (int)this.numMethodCallsMinimumLineLength.Value;
		Options.Formatting.MethodCallsBothConditions = this.optMethodCallsBothConditions.Checked;
		Options.Formatting.BreakStringLiteralConcatenation = this.chkBreakStringLiteralConcatenation.Checked;
		Options.Formatting.LinesStartWithConcatenationOperator = this.optLinesStartWithConcatenationOperator.Checked;
		Options.Formatting.StringConcatenationMinimumLineLength = (int)this.numStringConcatenationMinimumLineLength.Value;
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	/// <summary>
	/// Opens the help topic for this dialog. Setting Cancel to true stops the form from entering
	/// its default question-mark help mode after the click.
	/// </summary>
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpManager.ShowHelpTopic("white-space-formatting-options");
		e.Cancel = true;
	}
	/// <summary>
	/// Changes only the label text so that it describes how numTabSize is applied under the chosen
	/// indentation type; the stored value is the same number either way.
	/// </summary>
	private void UpdateIndentLength()
	{
		if (this.optTabs.Checked) {
			this.lblIndentLength.Text = "Replace this many spaces with a tab";
		} else {
			this.lblIndentLength.Text = "Replace a tab with this many spaces";
		}
	}

	/// <summary>
	/// Only optTabs has this handler, but it also covers choosing Spaces, because selecting
	/// optSpaces unchecks optTabs and raises the same event.
	/// </summary>
	private void optTabs_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateIndentLength();
	}

	/// <summary>
	/// Runs for both checking and unchecking; the Checked test skips the unchecking half of a
	/// switch, which the other radio's handler covers.
	/// </summary>
	private void optOpeningBracesOnSeparateLine_CheckedChanged(object sender, System.EventArgs e)
	{
		if (this.optOpeningBracesOnSeparateLine.Checked) {
			this.UpdateBracesSchemaDisplay();
		}
	}

	private void optOpeningBracesOnSameLine_CheckedChanged(object sender, System.EventArgs e)
	{
		if (this.optOpeningBracesOnSameLine.Checked) {
			this.UpdateBracesSchemaDisplay();
		}
	}

	private void chkIndentBraces_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateBracesSchemaDisplay();
	}

	/// <summary>
	/// Refreshes the preview and makes the comments-as-statements box editable only while brace
	/// removal is on. Its checked state is kept while it is disabled, but SaveBracesOptions stores
	/// false in that case.
	/// </summary>
	private void chkRemoveBracesForSingleStatementBlocks_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateBracesSchemaDisplay();
		this.chkRegardCommentsAsStatements.Enabled = this.chkRemoveBracesForSingleStatementBlocks.Checked;
	}

	private void chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateBracesSchemaDisplay();
	}

	private void chkRegardCommentsAsStatements_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateBracesSchemaDisplay();
	}

	private void chkPadParenthesisContents_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateSpacingSchemaDisplay();
	}

	private void chkPadBraceInitializers_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateSpacingSchemaDisplay();
	}

	private void chkPadBracketContents_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateSpacingSchemaDisplay();
	}

	private void chkUseSpacesAroundUnaryOperators_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateSpacingSchemaDisplay();
	}

	private void chkUseSpacesAroundBinaryOperators_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateSpacingSchemaDisplay();
	}

	private void chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateSpacingSchemaDisplay();
	}

	private void chkSpaceAfterCommentToken_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateSpacingSchemaDisplay();
	}

	/// <summary>
	/// Builds the control-header preview from the current controls. The both/either radios are not
	/// inputs and have no handlers, so changing them leaves the preview unchanged. The three
	/// checkboxes hidden for VB targets are still passed with whatever state they hold.
	/// </summary>
	private void UpdateControlHeadersSchemaDisplay()
	{
	   if (this.mblnLoadingControlStatements) {
		   return;
	   }
		this.txtControlHeadersScheme.Text = Options.Formatting.GetControlHeadersSchema(this.chkBreakControlStatements.Checked, this.optLinesStartWithLogicalOps.Checked, this.chkControlStructuresFirstConditionOnNewLine.Checked, this.chkControlStructuresClosingParenthesisOnNewLine.Checked, this.chkControlStructuresIndentClosingParenthesis.Checked, (int)this.numControlStructuresMinimumConditions.Value, (int)this.numControlStructuresMinimumLineLength.Value);
	}

	/// <summary>
	/// Builds the method-declaration preview from six control values. As with control statements,
	/// the both/either choice is not part of it.
	/// </summary>
	private void UpdateMethodDeclarationsSchemaDisplay()
	{
	   if (this.mblnLoadingMethodDeclarations) {
		   return;
	   }
		this.txtMethodDeclarationsScheme.Text = Options.Formatting.GetMethodDeclarationsSchema(this.chkBreakMethodDeclarations.Checked, this.chkMethodDeclarationsFirstItemOnNewLine.Checked, this.chkMethodDeclarationsClosingParenthesisOnNewLine.Checked, this.chkMethodDeclarationsIndentClosingParenthesis.Checked, (int)this.numMethodDeclarationsMinimumItems.Value, (int)this.numMethodDeclarationsMinimumLineLength.Value);
	}

	/// <summary>
	/// Builds the method-call preview from the six method-call controls, using the same inputs as
	/// the declaration preview.
	/// </summary>
	private void UpdateMethodCallsSchemaDisplay()
	{
	   if (this.mblnLoadingMethodCalls) {
		   return;
	   }
		this.txtMethodCallsScheme.Text = Options.Formatting.GetMethodCallsSchema(this.chkBreakMethodCalls.Checked, this.chkMethodCallsFirstItemOnNewLine.Checked, this.chkMethodCallsClosingParenthesisOnNewLine.Checked, this.chkMethodCallsIndentClosingParenthesis.Checked, (int)this.numMethodCallsMinimumItems.Value, (int)this.numMethodCallsMinimumLineLength.Value);
	}

	/// <summary>
	/// The string-concatenation preview depends only on the break flag, the start/end choice and
	/// the minimum line length.
	/// </summary>
	private void UpdateStringConcatenationSchemaDisplay()
	{
	   if (this.mblnLoadingStringConcatenation) {
		   return;
	   }
		this.txtStringConcatenationSchema.Text = Options.Formatting.GetStringConcatenationSchema(this.chkBreakStringLiteralConcatenation.Checked, this.optLinesStartWithConcatenationOperator.Checked, (int)this.numStringConcatenationMinimumLineLength.Value);
	}

	/// <summary>
	/// Sets Enabled on every dependent control in the group, including the preview box, without
	/// changing any values. Callers that need the indent checkbox to follow the closing-parenthesis
	/// box have to adjust it afterwards.
	/// </summary>
	private void EnableControlStatementsControls(bool enabled)
	{
		this.txtControlHeadersScheme.Enabled = enabled;
		this.optLinesEndWithLogicalOps.Enabled = enabled;
		this.optLinesStartWithLogicalOps.Enabled = enabled;
		this.chkControlStructuresFirstConditionOnNewLine.Enabled = enabled;
		this.chkControlStructuresClosingParenthesisOnNewLine.Enabled = enabled;
		this.chkControlStructuresIndentClosingParenthesis.Enabled = enabled;
		this.lblControlStructuresMinimumConditions.Enabled = enabled;
		this.numControlStructuresMinimumConditions.Enabled = enabled;
		this.lblControlStructuresMinimumLineLength.Enabled = enabled;
		this.numControlStructuresMinimumLineLength.Enabled = enabled;
		this.optControlStructuresBothConditions.Enabled = enabled;
		this.optControlStructuresEitherCondition.Enabled = enabled;
	}

	private void EnableMethodDeclarationsControls(bool enabled)
	{
		this.txtMethodDeclarationsScheme.Enabled = enabled;
		this.chkMethodDeclarationsFirstItemOnNewLine.Enabled = enabled;
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Enabled = enabled;
		this.chkMethodDeclarationsIndentClosingParenthesis.Enabled = enabled;
		this.lblMethodDeclarationsMinimumItems.Enabled = enabled;
		this.numMethodDeclarationsMinimumItems.Enabled = enabled;
		this.lblMethodDeclarationsMinimumLineLength.Enabled = enabled;
		this.numMethodDeclarationsMinimumLineLength.Enabled = enabled;
		this.optMethodDeclarationsBothConditions.Enabled = enabled;
		this.optMethodDeclarationsEitherCondition.Enabled = enabled;
	}

	private void EnableMethodCallsControls(bool enabled)
	{
		this.txtMethodCallsScheme.Enabled = enabled;
		this.chkMethodCallsFirstItemOnNewLine.Enabled = enabled;
		this.chkMethodCallsClosingParenthesisOnNewLine.Enabled = enabled;
		this.chkMethodCallsIndentClosingParenthesis.Enabled = enabled;
		this.lblMethodCallsMinimumItems.Enabled = enabled;
		this.numMethodCallsMinimumItems.Enabled = enabled;
		this.lblMethodCallsMinimumLineLength.Enabled = enabled;
		this.numMethodCallsMinimumLineLength.Enabled = enabled;
		this.optMethodCallsBothConditions.Enabled = enabled;
		this.optMethodCallsEitherCondition.Enabled = enabled;
	}

	private void EnableStringConcatenationControls(bool enabled)
	{
		this.txtStringConcatenationSchema.Enabled = enabled;
		this.optLinesStartWithConcatenationOperator.Enabled = enabled;
		this.optLinesEndWithConcatenationOperator.Enabled = enabled;
		this.lblStringConcatenationMinimumLineLength.Enabled = enabled;
		this.numStringConcatenationMinimumLineLength.Enabled = enabled;
	}

	/// <summary>
	/// Turning breaking on always resets the operator position to start-of-line and disables the
	/// indent checkbox. It stays disabled until the closing-parenthesis checkbox changes and its
	/// handler re-evaluates it. Turning breaking off leaves all values as they were.
	/// </summary>
	private void chkBreakControlStatements_CheckedChanged(object sender, System.EventArgs e)
	{
		this.EnableControlStatementsControls(this.chkBreakControlStatements.Checked);
		if (this.chkBreakControlStatements.Checked) {
			this.optLinesStartWithLogicalOps.Checked = true;
			this.chkControlStructuresIndentClosingParenthesis.Enabled = false;
		}
		this.UpdateControlHeadersSchemaDisplay();
	}

	private void chkControlStructuresFirstConditionOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateControlHeadersSchemaDisplay();
	}

	/// <summary>
	/// Keeps the indent option editable only while the closing parenthesis goes on its own line;
	/// the indent value itself is kept and still saved when it is disabled.
	/// </summary>
	private void chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		this.chkControlStructuresIndentClosingParenthesis.Enabled = this.chkControlStructuresClosingParenthesisOnNewLine.Checked;
		this.UpdateControlHeadersSchemaDisplay();
	}

	private void optLinesStartWithLogicalOps_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateControlHeadersSchemaDisplay();
	}

	private void chkControlStructuresIndentClosingParenthesis_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateControlHeadersSchemaDisplay();
	}

	private void numControlStructuresMinimumConditions_ValueChanged(object sender, System.EventArgs e)
	{
		this.UpdateControlHeadersSchemaDisplay();
	}

	private void numControlStructuresMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		this.UpdateControlHeadersSchemaDisplay();
	}

	/// <summary>
	/// Unlike the control-statement version, this does not reset any radio button; it only enables
	/// the group and disables the indent checkbox until the closing-parenthesis checkbox changes.
	/// </summary>
	private void chkBreakMethodDeclarations_CheckedChanged(object sender, System.EventArgs e)
	{
		this.EnableMethodDeclarationsControls(this.chkBreakMethodDeclarations.Checked);
		if (this.chkBreakMethodDeclarations.Checked) {
			this.chkMethodDeclarationsIndentClosingParenthesis.Enabled = false;
		}
		this.UpdateMethodDeclarationsSchemaDisplay();
	}

	private void chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodDeclarationsSchemaDisplay();
	}

	private void chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		this.chkMethodDeclarationsIndentClosingParenthesis.Enabled = this.chkMethodDeclarationsClosingParenthesisOnNewLine.Checked;
		this.UpdateMethodDeclarationsSchemaDisplay();
	}

	private void chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodDeclarationsSchemaDisplay();
	}

	private void numMethodDeclarationsMinimumItems_ValueChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodDeclarationsSchemaDisplay();
	}

	private void numMethodDeclarationsMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodDeclarationsSchemaDisplay();
	}

	/// <summary>
	/// This behaves the same as the method-declaration break handler, but for the method-call
	/// controls.
	/// </summary>
	private void chkBreakMethodCalls_CheckedChanged(object sender, System.EventArgs e)
	{
		this.EnableMethodCallsControls(this.chkBreakMethodCalls.Checked);
		if (this.chkBreakMethodCalls.Checked) {
			this.chkMethodCallsIndentClosingParenthesis.Enabled = false;
		}
		this.UpdateMethodCallsSchemaDisplay();
	}

	private void chkMethodCallsFirstItemOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodCallsSchemaDisplay();
	}

	private void chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		this.chkMethodCallsIndentClosingParenthesis.Enabled = this.chkMethodCallsClosingParenthesisOnNewLine.Checked;
		this.UpdateMethodCallsSchemaDisplay();
	}

	private void chkMethodCallsIndentClosingParenthesis_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodCallsSchemaDisplay();
	}

	private void numMethodCallsMinimumItems_ValueChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodCallsSchemaDisplay();
	}

	private void numMethodCallsMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		this.UpdateMethodCallsSchemaDisplay();
	}

	/// <summary>
	/// Enables or disables the three concatenation options and the preview, then refreshes the
	/// preview, which also reflects the break state.
	/// </summary>
	private void chkBreakStringLiteralConcatenation_CheckedChanged(object sender, System.EventArgs e)
	{
		this.EnableStringConcatenationControls(this.chkBreakStringLiteralConcatenation.Checked);
		this.UpdateStringConcatenationSchemaDisplay();
	}

	/// <summary>
	/// Both concatenation radios have handlers, so switching between them raises two preview
	/// rebuilds, one for the button being unchecked and one for the button being checked.
	/// </summary>
	private void optLinesStartWithConcatenationOperator_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateStringConcatenationSchemaDisplay();
	}

	private void optLinesEndWithConcatenationOperator_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateStringConcatenationSchemaDisplay();
	}

	private void numStringConcatenationMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		this.UpdateStringConcatenationSchemaDisplay();
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Disposes the designer container when called from Dispose. InitializeComponent never assigns
	/// components, so the null check skips it, and base.Dispose still disposes the form's child
	/// controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if (!(components == null)) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.tabMain = new System.Windows.Forms.TabControl();
		this.tabBraces = new System.Windows.Forms.TabPage();
		this.chkRegardCommentsAsStatements = new System.Windows.Forms.CheckBox();
		this.chkPlaceWhileOnSameLineAsClosingBrace = new System.Windows.Forms.CheckBox();
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace = new System.Windows.Forms.CheckBox();
		this.chkRemoveBracesForSingleStatementBlocks = new System.Windows.Forms.CheckBox();
		this.txtBracesScheme = new System.Windows.Forms.TextBox();
		this.chkIndentBraces = new System.Windows.Forms.CheckBox();
		this.optOpeningBracesOnSeparateLine = new System.Windows.Forms.RadioButton();
		this.optOpeningBracesOnSameLine = new System.Windows.Forms.RadioButton();
		this.tabIndentation = new System.Windows.Forms.TabPage();
		this.lblIndentType = new System.Windows.Forms.Label();
		this.optSpaces = new System.Windows.Forms.RadioButton();
		this.optTabs = new System.Windows.Forms.RadioButton();
		this.lblIndentLength = new System.Windows.Forms.Label();
		this.numTabSize = new System.Windows.Forms.NumericUpDown();
		this.tabSpacing = new System.Windows.Forms.TabPage();
		this.chkSpaceAfterCommentToken = new System.Windows.Forms.CheckBox();
		this.txtSelectedScheme = new System.Windows.Forms.TextBox();
		this.chkUseSpacesAroundUnaryOperators = new System.Windows.Forms.CheckBox();
		this.chkUseSpacesAroundBinaryOperators = new System.Windows.Forms.CheckBox();
		this.chkUseSpaceAfterKeywordsInControlFlow = new System.Windows.Forms.CheckBox();
		this.chkPadBraceInitializers = new System.Windows.Forms.CheckBox();
		this.chkPadBracketContents = new System.Windows.Forms.CheckBox();
		this.chkPadParenthesisContents = new System.Windows.Forms.CheckBox();
		this.tabLineEndings = new System.Windows.Forms.TabPage();
		this.label6 = new System.Windows.Forms.Label();
		this.optSlashN = new System.Windows.Forms.RadioButton();
		this.optSlashRSlashN = new System.Windows.Forms.RadioButton();
		this.tabPointers = new System.Windows.Forms.TabPage();
		this.label3 = new System.Windows.Forms.Label();
		this.optPointerCharsBeforeName = new System.Windows.Forms.RadioButton();
		this.optPointerCharsAfterType = new System.Windows.Forms.RadioButton();
		this.tabControlStatements = new System.Windows.Forms.TabPage();
		this.panControlStructures = new System.Windows.Forms.Panel();
		this.optControlStructuresEitherCondition = new System.Windows.Forms.RadioButton();
		this.optControlStructuresBothConditions = new System.Windows.Forms.RadioButton();
		this.lblControlStructuresMinimumLineLength = new System.Windows.Forms.Label();
		this.numControlStructuresMinimumLineLength = new System.Windows.Forms.NumericUpDown();
		this.chkControlStructuresFirstConditionOnNewLine = new System.Windows.Forms.CheckBox();
		this.txtControlHeadersScheme = new System.Windows.Forms.TextBox();
		this.lblControlStructuresMinimumConditions = new System.Windows.Forms.Label();
		this.numControlStructuresMinimumConditions = new System.Windows.Forms.NumericUpDown();
		this.chkControlStructuresIndentClosingParenthesis = new System.Windows.Forms.CheckBox();
		this.chkControlStructuresClosingParenthesisOnNewLine = new System.Windows.Forms.CheckBox();
		this.chkBreakControlStatements = new System.Windows.Forms.CheckBox();
		this.optLinesEndWithLogicalOps = new System.Windows.Forms.RadioButton();
		this.optLinesStartWithLogicalOps = new System.Windows.Forms.RadioButton();
		this.tabMethodDeclarations = new System.Windows.Forms.TabPage();
		this.panMethodDeclarations = new System.Windows.Forms.Panel();
		this.optMethodDeclarationsEitherCondition = new System.Windows.Forms.RadioButton();
		this.optMethodDeclarationsBothConditions = new System.Windows.Forms.RadioButton();
		this.lblMethodDeclarationsMinimumLineLength = new System.Windows.Forms.Label();
		this.numMethodDeclarationsMinimumLineLength = new System.Windows.Forms.NumericUpDown();
		this.chkMethodDeclarationsFirstItemOnNewLine = new System.Windows.Forms.CheckBox();
		this.txtMethodDeclarationsScheme = new System.Windows.Forms.TextBox();
		this.lblMethodDeclarationsMinimumItems = new System.Windows.Forms.Label();
		this.numMethodDeclarationsMinimumItems = new System.Windows.Forms.NumericUpDown();
		this.chkMethodDeclarationsIndentClosingParenthesis = new System.Windows.Forms.CheckBox();
		this.chkMethodDeclarationsClosingParenthesisOnNewLine = new System.Windows.Forms.CheckBox();
		this.chkBreakMethodDeclarations = new System.Windows.Forms.CheckBox();
		this.tabMethodCalls = new System.Windows.Forms.TabPage();
		this.panMethodCalls = new System.Windows.Forms.Panel();
		this.optMethodCallsEitherCondition = new System.Windows.Forms.RadioButton();
		this.optMethodCallsBothConditions = new System.Windows.Forms.RadioButton();
		this.lblMethodCallsMinimumLineLength = new System.Windows.Forms.Label();
		this.numMethodCallsMinimumLineLength = new System.Windows.Forms.NumericUpDown();
		this.chkMethodCallsFirstItemOnNewLine = new System.Windows.Forms.CheckBox();
		this.txtMethodCallsScheme = new System.Windows.Forms.TextBox();
		this.lblMethodCallsMinimumItems = new System.Windows.Forms.Label();
		this.numMethodCallsMinimumItems = new System.Windows.Forms.NumericUpDown();
		this.chkMethodCallsIndentClosingParenthesis = new System.Windows.Forms.CheckBox();
		this.chkMethodCallsClosingParenthesisOnNewLine = new System.Windows.Forms.CheckBox();
		this.chkBreakMethodCalls = new System.Windows.Forms.CheckBox();
		this.tabStringLiteralConcatenation = new System.Windows.Forms.TabPage();
		this.lblStringConcatenationMinimumLineLength = new System.Windows.Forms.Label();
		this.numStringConcatenationMinimumLineLength = new System.Windows.Forms.NumericUpDown();
		this.txtStringConcatenationSchema = new System.Windows.Forms.TextBox();
		this.chkBreakStringLiteralConcatenation = new System.Windows.Forms.CheckBox();
		this.optLinesEndWithConcatenationOperator = new System.Windows.Forms.RadioButton();
		this.optLinesStartWithConcatenationOperator = new System.Windows.Forms.RadioButton();
		this.tabLINQ = new System.Windows.Forms.TabPage();
		this.chkStartLINQQueriesOnNewLine = new System.Windows.Forms.CheckBox();
		this.chkBreakLINQQueriesOnKeywords = new System.Windows.Forms.CheckBox();
		this.tabMain.SuspendLayout();
		this.tabBraces.SuspendLayout();
		this.tabIndentation.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numTabSize).BeginInit();
		this.tabSpacing.SuspendLayout();
		this.tabLineEndings.SuspendLayout();
		this.tabPointers.SuspendLayout();
		this.tabControlStatements.SuspendLayout();
		this.panControlStructures.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumLineLength).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumConditions).BeginInit();
		this.tabMethodDeclarations.SuspendLayout();
		this.panMethodDeclarations.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numMethodDeclarationsMinimumLineLength).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.numMethodDeclarationsMinimumItems).BeginInit();
		this.tabMethodCalls.SuspendLayout();
		this.panMethodCalls.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numMethodCallsMinimumLineLength).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.numMethodCallsMinimumItems).BeginInit();
		this.tabStringLiteralConcatenation.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numStringConcatenationMinimumLineLength).BeginInit();
		this.tabLINQ.SuspendLayout();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(611, 297);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 8;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(506, 297);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 7;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//tabMain
		//
		this.tabMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabMain.Controls.Add(this.tabBraces);
		this.tabMain.Controls.Add(this.tabIndentation);
		this.tabMain.Controls.Add(this.tabSpacing);
		this.tabMain.Controls.Add(this.tabLineEndings);
		this.tabMain.Controls.Add(this.tabPointers);
		this.tabMain.Controls.Add(this.tabControlStatements);
		this.tabMain.Controls.Add(this.tabMethodDeclarations);
		this.tabMain.Controls.Add(this.tabMethodCalls);
		this.tabMain.Controls.Add(this.tabStringLiteralConcatenation);
		this.tabMain.Controls.Add(this.tabLINQ);
		this.tabMain.Location = new System.Drawing.Point(12, 12);
		this.tabMain.Name = "tabMain";
		this.tabMain.SelectedIndex = 0;
		this.tabMain.Size = new System.Drawing.Size(703, 278);
		this.tabMain.TabIndex = 9;
		//
		//tabBraces
		//
		this.tabBraces.BackColor = System.Drawing.SystemColors.Window;
		this.tabBraces.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabBraces.Controls.Add(this.chkRegardCommentsAsStatements);
		this.tabBraces.Controls.Add(this.chkPlaceWhileOnSameLineAsClosingBrace);
		this.tabBraces.Controls.Add(this.chkPlaceElseAndCatchOnSameLineAsClosingBrace);
		this.tabBraces.Controls.Add(this.chkRemoveBracesForSingleStatementBlocks);
		this.tabBraces.Controls.Add(this.txtBracesScheme);
		this.tabBraces.Controls.Add(this.chkIndentBraces);
		this.tabBraces.Controls.Add(this.optOpeningBracesOnSeparateLine);
		this.tabBraces.Controls.Add(this.optOpeningBracesOnSameLine);
		this.tabBraces.Location = new System.Drawing.Point(4, 32);
		this.tabBraces.Name = "tabBraces";
		this.tabBraces.Padding = new System.Windows.Forms.Padding(3);
		this.tabBraces.Size = new System.Drawing.Size(695, 242);
		this.tabBraces.TabIndex = 0;
		this.tabBraces.Text = "Braces";
		//
		//chkRegardCommentsAsStatements
		//
		this.chkRegardCommentsAsStatements.Location = new System.Drawing.Point(42, 204);
		this.chkRegardCommentsAsStatements.Name = "chkRegardCommentsAsStatements";
		this.chkRegardCommentsAsStatements.Size = new System.Drawing.Size(413, 24);
		this.chkRegardCommentsAsStatements.TabIndex = 15;
		this.chkRegardCommentsAsStatements.Text = "Regard a comment as a statement";
		this.chkRegardCommentsAsStatements.UseVisualStyleBackColor = true;
		//
		//chkPlaceWhileOnSameLineAsClosingBrace
		//
		this.chkPlaceWhileOnSameLineAsClosingBrace.Location = new System.Drawing.Point(12, 154);
		this.chkPlaceWhileOnSameLineAsClosingBrace.Name = "chkPlaceWhileOnSameLineAsClosingBrace";
		this.chkPlaceWhileOnSameLineAsClosingBrace.Size = new System.Drawing.Size(548, 24);
		this.chkPlaceWhileOnSameLineAsClosingBrace.TabIndex = 13;
		this.chkPlaceWhileOnSameLineAsClosingBrace.Text = "Place 'while' on the closing brace line of do-while blocks";
		this.chkPlaceWhileOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
		//
		//chkPlaceElseAndCatchOnSameLineAsClosingBrace
		//
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Location = new System.Drawing.Point(12, 129);
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Name = "chkPlaceElseAndCatchOnSameLineAsClosingBrace";
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Size = new System.Drawing.Size(538, 24);
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.TabIndex = 12;
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Text = "Place else/catch/finally on the prior closing brace line";
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
		//
		//chkRemoveBracesForSingleStatementBlocks
		//
		this.chkRemoveBracesForSingleStatementBlocks.Location = new System.Drawing.Point(12, 179);
		this.chkRemoveBracesForSingleStatementBlocks.Name = "chkRemoveBracesForSingleStatementBlocks";
		this.chkRemoveBracesForSingleStatementBlocks.Size = new System.Drawing.Size(443, 24);
		this.chkRemoveBracesForSingleStatementBlocks.TabIndex = 14;
		this.chkRemoveBracesForSingleStatementBlocks.Text = "Remove braces for single statement blocks";
		this.chkRemoveBracesForSingleStatementBlocks.UseVisualStyleBackColor = true;
		//
		//txtBracesScheme
		//
		this.txtBracesScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtBracesScheme.Font = new System.Drawing.Font("Consolas", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtBracesScheme.Location = new System.Drawing.Point(493, 12);
		this.txtBracesScheme.Multiline = true;
		this.txtBracesScheme.Name = "txtBracesScheme";
		this.txtBracesScheme.ReadOnly = true;
		this.txtBracesScheme.Size = new System.Drawing.Size(190, 111);
		this.txtBracesScheme.TabIndex = 16;
		//
		//chkIndentBraces
		//
		this.chkIndentBraces.Location = new System.Drawing.Point(12, 104);
		this.chkIndentBraces.Name = "chkIndentBraces";
		this.chkIndentBraces.Size = new System.Drawing.Size(223, 24);
		this.chkIndentBraces.TabIndex = 11;
		this.chkIndentBraces.Text = "Indent braces";
		this.chkIndentBraces.UseVisualStyleBackColor = true;
		//
		//optOpeningBracesOnSeparateLine
		//
		this.optOpeningBracesOnSeparateLine.Location = new System.Drawing.Point(12, 12);
		this.optOpeningBracesOnSeparateLine.Name = "optOpeningBracesOnSeparateLine";
		this.optOpeningBracesOnSeparateLine.Size = new System.Drawing.Size(285, 24);
		this.optOpeningBracesOnSeparateLine.TabIndex = 9;
		this.optOpeningBracesOnSeparateLine.Text = "Open brace on next line";
		this.optOpeningBracesOnSeparateLine.UseVisualStyleBackColor = true;
		//
		//optOpeningBracesOnSameLine
		//
		this.optOpeningBracesOnSameLine.Location = new System.Drawing.Point(12, 37);
		this.optOpeningBracesOnSameLine.Name = "optOpeningBracesOnSameLine";
		this.optOpeningBracesOnSameLine.Size = new System.Drawing.Size(307, 24);
		this.optOpeningBracesOnSameLine.TabIndex = 10;
		this.optOpeningBracesOnSameLine.Text = "Open brace on same line";
		this.optOpeningBracesOnSameLine.UseVisualStyleBackColor = true;
		//
		//tabIndentation
		//
		this.tabIndentation.BackColor = System.Drawing.SystemColors.Window;
		this.tabIndentation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabIndentation.Controls.Add(this.lblIndentType);
		this.tabIndentation.Controls.Add(this.optSpaces);
		this.tabIndentation.Controls.Add(this.optTabs);
		this.tabIndentation.Controls.Add(this.lblIndentLength);
		this.tabIndentation.Controls.Add(this.numTabSize);
		this.tabIndentation.Location = new System.Drawing.Point(4, 32);
		this.tabIndentation.Name = "tabIndentation";
		this.tabIndentation.Padding = new System.Windows.Forms.Padding(3);
		this.tabIndentation.Size = new System.Drawing.Size(695, 242);
		this.tabIndentation.TabIndex = 1;
		this.tabIndentation.Text = "Indentation";
		//
		//lblIndentType
		//
		this.lblIndentType.Location = new System.Drawing.Point(12, 12);
		this.lblIndentType.Name = "lblIndentType";
		this.lblIndentType.Size = new System.Drawing.Size(291, 20);
		this.lblIndentType.TabIndex = 5;
		this.lblIndentType.Text = "Preferred type of indentation";
		//
		//optSpaces
		//
		this.optSpaces.Location = new System.Drawing.Point(412, 10);
		this.optSpaces.Name = "optSpaces";
		this.optSpaces.Size = new System.Drawing.Size(110, 24);
		this.optSpaces.TabIndex = 7;
		this.optSpaces.Text = "Spaces";
		this.optSpaces.UseVisualStyleBackColor = true;
		//
		//optTabs
		//
		this.optTabs.Checked = true;
		this.optTabs.Location = new System.Drawing.Point(319, 10);
		this.optTabs.Name = "optTabs";
		this.optTabs.Size = new System.Drawing.Size(87, 24);
		this.optTabs.TabIndex = 6;
		this.optTabs.TabStop = true;
		this.optTabs.Text = "Tabs";
		this.optTabs.UseVisualStyleBackColor = true;
		this.optTabs.CheckedChanged += new System.EventHandler(this.optTabs_CheckedChanged);
		//
		//lblIndentLength
		//
		this.lblIndentLength.Location = new System.Drawing.Point(12, 46);
		this.lblIndentLength.Name = "lblIndentLength";
		this.lblIndentLength.Size = new System.Drawing.Size(301, 20);
		this.lblIndentLength.TabIndex = 8;
		this.lblIndentLength.Text = "<set at runtime>";
		//
		//numTabSize
		//
		this.numTabSize.Location = new System.Drawing.Point(319, 43);
		this.numTabSize.Maximum = new decimal(new int[] {8, 0, 0, 0});
		this.numTabSize.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numTabSize.Name = "numTabSize";
		this.numTabSize.Size = new System.Drawing.Size(44, 27);
		this.numTabSize.TabIndex = 9;
		this.numTabSize.Value = new decimal(new int[] {4, 0, 0, 0});
		//
		//tabSpacing
		//
		this.tabSpacing.BackColor = System.Drawing.SystemColors.Window;
		this.tabSpacing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabSpacing.Controls.Add(this.chkSpaceAfterCommentToken);
		this.tabSpacing.Controls.Add(this.txtSelectedScheme);
		this.tabSpacing.Controls.Add(this.chkUseSpacesAroundUnaryOperators);
		this.tabSpacing.Controls.Add(this.chkUseSpacesAroundBinaryOperators);
		this.tabSpacing.Controls.Add(this.chkUseSpaceAfterKeywordsInControlFlow);
		this.tabSpacing.Controls.Add(this.chkPadBraceInitializers);
		this.tabSpacing.Controls.Add(this.chkPadBracketContents);
		this.tabSpacing.Controls.Add(this.chkPadParenthesisContents);
		this.tabSpacing.Location = new System.Drawing.Point(4, 32);
		this.tabSpacing.Name = "tabSpacing";
		this.tabSpacing.Size = new System.Drawing.Size(695, 242);
		this.tabSpacing.TabIndex = 2;
		this.tabSpacing.Text = "Spacing";
		//
		//chkSpaceAfterCommentToken
		//
		this.chkSpaceAfterCommentToken.Location = new System.Drawing.Point(12, 162);
		this.chkSpaceAfterCommentToken.Name = "chkSpaceAfterCommentToken";
		this.chkSpaceAfterCommentToken.Size = new System.Drawing.Size(354, 24);
		this.chkSpaceAfterCommentToken.TabIndex = 13;
		this.chkSpaceAfterCommentToken.Text = "Add space after comment token";
		this.chkSpaceAfterCommentToken.UseVisualStyleBackColor = true;
		this.chkSpaceAfterCommentToken.CheckedChanged += new System.EventHandler(this.chkSpaceAfterCommentToken_CheckedChanged);
		//
		//txtSelectedScheme
		//
		this.txtSelectedScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtSelectedScheme.Font = new System.Drawing.Font("Consolas", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtSelectedScheme.Location = new System.Drawing.Point(372, 12);
		this.txtSelectedScheme.Multiline = true;
		this.txtSelectedScheme.Name = "txtSelectedScheme";
		this.txtSelectedScheme.ReadOnly = true;
		this.txtSelectedScheme.Size = new System.Drawing.Size(311, 124);
		this.txtSelectedScheme.TabIndex = 15;
		//
		//chkUseSpacesAroundUnaryOperators
		//
		this.chkUseSpacesAroundUnaryOperators.Location = new System.Drawing.Point(12, 87);
		this.chkUseSpacesAroundUnaryOperators.Name = "chkUseSpacesAroundUnaryOperators";
		this.chkUseSpacesAroundUnaryOperators.Size = new System.Drawing.Size(354, 24);
		this.chkUseSpacesAroundUnaryOperators.TabIndex = 10;
		this.chkUseSpacesAroundUnaryOperators.Text = "Use spaces around unary operators";
		this.chkUseSpacesAroundUnaryOperators.UseVisualStyleBackColor = true;
		this.chkUseSpacesAroundUnaryOperators.CheckedChanged += new System.EventHandler(this.chkUseSpacesAroundUnaryOperators_CheckedChanged);
		//
		//chkUseSpacesAroundBinaryOperators
		//
		this.chkUseSpacesAroundBinaryOperators.Location = new System.Drawing.Point(12, 112);
		this.chkUseSpacesAroundBinaryOperators.Name = "chkUseSpacesAroundBinaryOperators";
		this.chkUseSpacesAroundBinaryOperators.Size = new System.Drawing.Size(354, 24);
		this.chkUseSpacesAroundBinaryOperators.TabIndex = 11;
		this.chkUseSpacesAroundBinaryOperators.Text = "Use spaces around binary operators";
		this.chkUseSpacesAroundBinaryOperators.UseVisualStyleBackColor = true;
		this.chkUseSpacesAroundBinaryOperators.CheckedChanged += new System.EventHandler(this.chkUseSpacesAroundBinaryOperators_CheckedChanged);
		//
		//chkUseSpaceAfterKeywordsInControlFlow
		//
		this.chkUseSpaceAfterKeywordsInControlFlow.Location = new System.Drawing.Point(12, 137);
		this.chkUseSpaceAfterKeywordsInControlFlow.Name = "chkUseSpaceAfterKeywordsInControlFlow";
		this.chkUseSpaceAfterKeywordsInControlFlow.Size = new System.Drawing.Size(354, 24);
		this.chkUseSpaceAfterKeywordsInControlFlow.TabIndex = 12;
		this.chkUseSpaceAfterKeywordsInControlFlow.Text = "Use space after control flow keywords";
		this.chkUseSpaceAfterKeywordsInControlFlow.UseVisualStyleBackColor = true;
		this.chkUseSpaceAfterKeywordsInControlFlow.CheckedChanged += new System.EventHandler(this.chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged);
		//
		//chkPadBraceInitializers
		//
		this.chkPadBraceInitializers.Location = new System.Drawing.Point(12, 37);
		this.chkPadBraceInitializers.Name = "chkPadBraceInitializers";
		this.chkPadBraceInitializers.Size = new System.Drawing.Size(354, 24);
		this.chkPadBraceInitializers.TabIndex = 8;
		this.chkPadBraceInitializers.Text = "Pad brace initializers with spaces";
		this.chkPadBraceInitializers.UseVisualStyleBackColor = true;
		this.chkPadBraceInitializers.CheckedChanged += new System.EventHandler(this.chkPadBraceInitializers_CheckedChanged);
		//
		//chkPadBracketContents
		//
		this.chkPadBracketContents.Location = new System.Drawing.Point(12, 62);
		this.chkPadBracketContents.Name = "chkPadBracketContents";
		this.chkPadBracketContents.Size = new System.Drawing.Size(354, 24);
		this.chkPadBracketContents.TabIndex = 9;
		this.chkPadBracketContents.Text = "Pad bracket contents with spaces";
		this.chkPadBracketContents.UseVisualStyleBackColor = true;
		this.chkPadBracketContents.CheckedChanged += new System.EventHandler(this.chkPadBracketContents_CheckedChanged);
		//
		//chkPadParenthesisContents
		//
		this.chkPadParenthesisContents.Location = new System.Drawing.Point(12, 12);
		this.chkPadParenthesisContents.Name = "chkPadParenthesisContents";
		this.chkPadParenthesisContents.Size = new System.Drawing.Size(354, 24);
		this.chkPadParenthesisContents.TabIndex = 7;
		this.chkPadParenthesisContents.Text = "Pad parenthesis contents with spaces";
		this.chkPadParenthesisContents.UseVisualStyleBackColor = true;
		this.chkPadParenthesisContents.CheckedChanged += new System.EventHandler(this.chkPadParenthesisContents_CheckedChanged);
		//
		//tabLineEndings
		//
		this.tabLineEndings.BackColor = System.Drawing.SystemColors.Window;
		this.tabLineEndings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabLineEndings.Controls.Add(this.label6);
		this.tabLineEndings.Controls.Add(this.optSlashN);
		this.tabLineEndings.Controls.Add(this.optSlashRSlashN);
		this.tabLineEndings.Location = new System.Drawing.Point(4, 32);
		this.tabLineEndings.Name = "tabLineEndings";
		this.tabLineEndings.Size = new System.Drawing.Size(695, 242);
		this.tabLineEndings.TabIndex = 4;
		this.tabLineEndings.Text = "Line Endings";
		//
		//label6
		//
		this.label6.Location = new System.Drawing.Point(12, 12);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(251, 20);
		this.label6.TabIndex = 0;
		this.label6.Text = "Output lines separated by";
		//
		//optSlashN
		//
		this.optSlashN.Location = new System.Drawing.Point(364, 10);
		this.optSlashN.Name = "optSlashN";
		this.optSlashN.Size = new System.Drawing.Size(73, 24);
		this.optSlashN.TabIndex = 2;
		this.optSlashN.Text = "\\n";
		this.optSlashN.UseVisualStyleBackColor = true;
		//
		//optSlashRSlashN
		//
		this.optSlashRSlashN.Checked = true;
		this.optSlashRSlashN.Location = new System.Drawing.Point(271, 10);
		this.optSlashRSlashN.Name = "optSlashRSlashN";
		this.optSlashRSlashN.Size = new System.Drawing.Size(80, 24);
		this.optSlashRSlashN.TabIndex = 1;
		this.optSlashRSlashN.TabStop = true;
		this.optSlashRSlashN.Text = "\\r\\n";
		this.optSlashRSlashN.UseVisualStyleBackColor = true;
		//
		//tabPointers
		//
		this.tabPointers.BackColor = System.Drawing.SystemColors.Window;
		this.tabPointers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabPointers.Controls.Add(this.label3);
		this.tabPointers.Controls.Add(this.optPointerCharsBeforeName);
		this.tabPointers.Controls.Add(this.optPointerCharsAfterType);
		this.tabPointers.Location = new System.Drawing.Point(4, 32);
		this.tabPointers.Name = "tabPointers";
		this.tabPointers.Size = new System.Drawing.Size(695, 242);
		this.tabPointers.TabIndex = 5;
		this.tabPointers.Text = "Pointers";
		//
		//label3
		//
		this.label3.Location = new System.Drawing.Point(12, 12);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(318, 20);
		this.label3.TabIndex = 3;
		this.label3.Text = "Placement of pointer symbol";
		//
		//optPointerCharsBeforeName
		//
		this.optPointerCharsBeforeName.Location = new System.Drawing.Point(42, 42);
		this.optPointerCharsBeforeName.Name = "optPointerCharsBeforeName";
		this.optPointerCharsBeforeName.Size = new System.Drawing.Size(434, 24);
		this.optPointerCharsBeforeName.TabIndex = 4;
		this.optPointerCharsBeforeName.Text = "Immediately before name (e.g., Foo *myFoo)";
		this.optPointerCharsBeforeName.UseVisualStyleBackColor = true;
		//
		//optPointerCharsAfterType
		//
		this.optPointerCharsAfterType.Location = new System.Drawing.Point(42, 67);
		this.optPointerCharsAfterType.Name = "optPointerCharsAfterType";
		this.optPointerCharsAfterType.Size = new System.Drawing.Size(434, 24);
		this.optPointerCharsAfterType.TabIndex = 5;
		this.optPointerCharsAfterType.Text = "Immediately after type (e.g., Foo* myFoo)";
		this.optPointerCharsAfterType.UseVisualStyleBackColor = true;
		//
		//tabControlStatements
		//
		this.tabControlStatements.BackColor = System.Drawing.SystemColors.Window;
		this.tabControlStatements.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabControlStatements.Controls.Add(this.panControlStructures);
		this.tabControlStatements.Controls.Add(this.lblControlStructuresMinimumLineLength);
		this.tabControlStatements.Controls.Add(this.numControlStructuresMinimumLineLength);
		this.tabControlStatements.Controls.Add(this.chkControlStructuresFirstConditionOnNewLine);
		this.tabControlStatements.Controls.Add(this.txtControlHeadersScheme);
		this.tabControlStatements.Controls.Add(this.lblControlStructuresMinimumConditions);
		this.tabControlStatements.Controls.Add(this.numControlStructuresMinimumConditions);
		this.tabControlStatements.Controls.Add(this.chkControlStructuresIndentClosingParenthesis);
		this.tabControlStatements.Controls.Add(this.chkControlStructuresClosingParenthesisOnNewLine);
		this.tabControlStatements.Controls.Add(this.chkBreakControlStatements);
		this.tabControlStatements.Controls.Add(this.optLinesEndWithLogicalOps);
		this.tabControlStatements.Controls.Add(this.optLinesStartWithLogicalOps);
		this.tabControlStatements.Location = new System.Drawing.Point(4, 32);
		this.tabControlStatements.Name = "tabControlStatements";
		this.tabControlStatements.Size = new System.Drawing.Size(695, 242);
		this.tabControlStatements.TabIndex = 9;
		this.tabControlStatements.Text = "Control Statements";
		//
		//panControlStructures
		//
		this.panControlStructures.Controls.Add(this.optControlStructuresEitherCondition);
		this.panControlStructures.Controls.Add(this.optControlStructuresBothConditions);
		this.panControlStructures.Location = new System.Drawing.Point(411, 170);
		this.panControlStructures.Name = "panControlStructures";
		this.panControlStructures.Size = new System.Drawing.Size(255, 64);
		this.panControlStructures.TabIndex = 59;
		//
		//optControlStructuresEitherCondition
		//
		this.optControlStructuresEitherCondition.Location = new System.Drawing.Point(12, 34);
		this.optControlStructuresEitherCondition.Name = "optControlStructuresEitherCondition";
		this.optControlStructuresEitherCondition.Size = new System.Drawing.Size(240, 24);
		this.optControlStructuresEitherCondition.TabIndex = 1;
		this.optControlStructuresEitherCondition.Text = "Require either condition";
		this.optControlStructuresEitherCondition.UseVisualStyleBackColor = true;
		//
		//optControlStructuresBothConditions
		//
		this.optControlStructuresBothConditions.Checked = true;
		this.optControlStructuresBothConditions.Location = new System.Drawing.Point(12, 9);
		this.optControlStructuresBothConditions.Name = "optControlStructuresBothConditions";
		this.optControlStructuresBothConditions.Size = new System.Drawing.Size(240, 24);
		this.optControlStructuresBothConditions.TabIndex = 0;
		this.optControlStructuresBothConditions.TabStop = true;
		this.optControlStructuresBothConditions.Text = "Require both conditions";
		this.optControlStructuresBothConditions.UseVisualStyleBackColor = true;
		//
		//lblControlStructuresMinimumLineLength
		//
		this.lblControlStructuresMinimumLineLength.Location = new System.Drawing.Point(38, 209);
		this.lblControlStructuresMinimumLineLength.Name = "lblControlStructuresMinimumLineLength";
		this.lblControlStructuresMinimumLineLength.Size = new System.Drawing.Size(318, 20);
		this.lblControlStructuresMinimumLineLength.TabIndex = 56;
		this.lblControlStructuresMinimumLineLength.Text = "Minimum line length in characters";
		//
		//numControlStructuresMinimumLineLength
		//
		this.numControlStructuresMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.Location = new System.Drawing.Point(360, 206);
		this.numControlStructuresMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.Name = "numControlStructuresMinimumLineLength";
		this.numControlStructuresMinimumLineLength.Size = new System.Drawing.Size(44, 27);
		this.numControlStructuresMinimumLineLength.TabIndex = 57;
		this.numControlStructuresMinimumLineLength.Value = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.ValueChanged += new System.EventHandler(this.numControlStructuresMinimumLineLength_ValueChanged);
		//
		//chkControlStructuresFirstConditionOnNewLine
		//
		this.chkControlStructuresFirstConditionOnNewLine.Location = new System.Drawing.Point(42, 98);
		this.chkControlStructuresFirstConditionOnNewLine.Name = "chkControlStructuresFirstConditionOnNewLine";
		this.chkControlStructuresFirstConditionOnNewLine.Size = new System.Drawing.Size(314, 24);
		this.chkControlStructuresFirstConditionOnNewLine.TabIndex = 51;
		this.chkControlStructuresFirstConditionOnNewLine.Text = "First condition on new line";
		this.chkControlStructuresFirstConditionOnNewLine.UseVisualStyleBackColor = true;
		this.chkControlStructuresFirstConditionOnNewLine.CheckedChanged += new System.EventHandler(this.chkControlStructuresFirstConditionOnNewLine_CheckedChanged);
		//
		//txtControlHeadersScheme
		//
		this.txtControlHeadersScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtControlHeadersScheme.Font = new System.Drawing.Font("Consolas", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtControlHeadersScheme.Location = new System.Drawing.Point(409, 12);
		this.txtControlHeadersScheme.Multiline = true;
		this.txtControlHeadersScheme.Name = "txtControlHeadersScheme";
		this.txtControlHeadersScheme.ReadOnly = true;
		this.txtControlHeadersScheme.Size = new System.Drawing.Size(272, 79);
		this.txtControlHeadersScheme.TabIndex = 58;
		//
		//lblControlStructuresMinimumConditions
		//
		this.lblControlStructuresMinimumConditions.Location = new System.Drawing.Point(38, 179);
		this.lblControlStructuresMinimumConditions.Name = "lblControlStructuresMinimumConditions";
		this.lblControlStructuresMinimumConditions.Size = new System.Drawing.Size(318, 20);
		this.lblControlStructuresMinimumConditions.TabIndex = 54;
		this.lblControlStructuresMinimumConditions.Text = "Minimum number of conditions";
		//
		//numControlStructuresMinimumConditions
		//
		this.numControlStructuresMinimumConditions.Location = new System.Drawing.Point(360, 176);
		this.numControlStructuresMinimumConditions.Maximum = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumConditions.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numControlStructuresMinimumConditions.Name = "numControlStructuresMinimumConditions";
		this.numControlStructuresMinimumConditions.Size = new System.Drawing.Size(44, 27);
		this.numControlStructuresMinimumConditions.TabIndex = 55;
		this.numControlStructuresMinimumConditions.Value = new decimal(new int[] {2, 0, 0, 0});
		this.numControlStructuresMinimumConditions.ValueChanged += new System.EventHandler(this.numControlStructuresMinimumConditions_ValueChanged);
		//
		//chkControlStructuresIndentClosingParenthesis
		//
		this.chkControlStructuresIndentClosingParenthesis.Location = new System.Drawing.Point(72, 148);
		this.chkControlStructuresIndentClosingParenthesis.Name = "chkControlStructuresIndentClosingParenthesis";
		this.chkControlStructuresIndentClosingParenthesis.Size = new System.Drawing.Size(316, 24);
		this.chkControlStructuresIndentClosingParenthesis.TabIndex = 53;
		this.chkControlStructuresIndentClosingParenthesis.Text = "Indent closing parenthesis";
		this.chkControlStructuresIndentClosingParenthesis.UseVisualStyleBackColor = true;
		this.chkControlStructuresIndentClosingParenthesis.CheckedChanged += new System.EventHandler(this.chkControlStructuresIndentClosingParenthesis_CheckedChanged);
		//
		//chkControlStructuresClosingParenthesisOnNewLine
		//
		this.chkControlStructuresClosingParenthesisOnNewLine.Location = new System.Drawing.Point(42, 123);
		this.chkControlStructuresClosingParenthesisOnNewLine.Name = "chkControlStructuresClosingParenthesisOnNewLine";
		this.chkControlStructuresClosingParenthesisOnNewLine.Size = new System.Drawing.Size(346, 24);
		this.chkControlStructuresClosingParenthesisOnNewLine.TabIndex = 52;
		this.chkControlStructuresClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
		this.chkControlStructuresClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
		this.chkControlStructuresClosingParenthesisOnNewLine.CheckedChanged += new System.EventHandler(this.chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged);
		//
		//chkBreakControlStatements
		//
		this.chkBreakControlStatements.Location = new System.Drawing.Point(12, 12);
		this.chkBreakControlStatements.Name = "chkBreakControlStatements";
		this.chkBreakControlStatements.Size = new System.Drawing.Size(390, 24);
		this.chkBreakControlStatements.TabIndex = 48;
		this.chkBreakControlStatements.Text = "Break on primary conditions";
		this.chkBreakControlStatements.UseVisualStyleBackColor = true;
		this.chkBreakControlStatements.CheckedChanged += new System.EventHandler(this.chkBreakControlStatements_CheckedChanged);
		//
		//optLinesEndWithLogicalOps
		//
		this.optLinesEndWithLogicalOps.Location = new System.Drawing.Point(42, 67);
		this.optLinesEndWithLogicalOps.Name = "optLinesEndWithLogicalOps";
		this.optLinesEndWithLogicalOps.Size = new System.Drawing.Size(346, 24);
		this.optLinesEndWithLogicalOps.TabIndex = 50;
		this.optLinesEndWithLogicalOps.Text = "Lines end with logical operators";
		this.optLinesEndWithLogicalOps.UseVisualStyleBackColor = true;
		//
		//optLinesStartWithLogicalOps
		//
		this.optLinesStartWithLogicalOps.Checked = true;
		this.optLinesStartWithLogicalOps.Location = new System.Drawing.Point(42, 42);
		this.optLinesStartWithLogicalOps.Name = "optLinesStartWithLogicalOps";
		this.optLinesStartWithLogicalOps.Size = new System.Drawing.Size(346, 24);
		this.optLinesStartWithLogicalOps.TabIndex = 49;
		this.optLinesStartWithLogicalOps.TabStop = true;
		this.optLinesStartWithLogicalOps.Text = "Lines start with logical operators";
		this.optLinesStartWithLogicalOps.UseVisualStyleBackColor = true;
		this.optLinesStartWithLogicalOps.CheckedChanged += new System.EventHandler(this.optLinesStartWithLogicalOps_CheckedChanged);
		//
		//tabMethodDeclarations
		//
		this.tabMethodDeclarations.BackColor = System.Drawing.SystemColors.Window;
		this.tabMethodDeclarations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabMethodDeclarations.Controls.Add(this.panMethodDeclarations);
		this.tabMethodDeclarations.Controls.Add(this.lblMethodDeclarationsMinimumLineLength);
		this.tabMethodDeclarations.Controls.Add(this.numMethodDeclarationsMinimumLineLength);
		this.tabMethodDeclarations.Controls.Add(this.chkMethodDeclarationsFirstItemOnNewLine);
		this.tabMethodDeclarations.Controls.Add(this.txtMethodDeclarationsScheme);
		this.tabMethodDeclarations.Controls.Add(this.lblMethodDeclarationsMinimumItems);
		this.tabMethodDeclarations.Controls.Add(this.numMethodDeclarationsMinimumItems);
		this.tabMethodDeclarations.Controls.Add(this.chkMethodDeclarationsIndentClosingParenthesis);
		this.tabMethodDeclarations.Controls.Add(this.chkMethodDeclarationsClosingParenthesisOnNewLine);
		this.tabMethodDeclarations.Controls.Add(this.chkBreakMethodDeclarations);
		this.tabMethodDeclarations.Location = new System.Drawing.Point(4, 32);
		this.tabMethodDeclarations.Name = "tabMethodDeclarations";
		this.tabMethodDeclarations.Size = new System.Drawing.Size(695, 242);
		this.tabMethodDeclarations.TabIndex = 10;
		this.tabMethodDeclarations.Text = "Method Declarations";
		//
		//panMethodDeclarations
		//
		this.panMethodDeclarations.Controls.Add(this.optMethodDeclarationsEitherCondition);
		this.panMethodDeclarations.Controls.Add(this.optMethodDeclarationsBothConditions);
		this.panMethodDeclarations.Location = new System.Drawing.Point(409, 115);
		this.panMethodDeclarations.Name = "panMethodDeclarations";
		this.panMethodDeclarations.Size = new System.Drawing.Size(255, 64);
		this.panMethodDeclarations.TabIndex = 65;
		//
		//optMethodDeclarationsEitherCondition
		//
		this.optMethodDeclarationsEitherCondition.Location = new System.Drawing.Point(12, 34);
		this.optMethodDeclarationsEitherCondition.Name = "optMethodDeclarationsEitherCondition";
		this.optMethodDeclarationsEitherCondition.Size = new System.Drawing.Size(240, 24);
		this.optMethodDeclarationsEitherCondition.TabIndex = 1;
		this.optMethodDeclarationsEitherCondition.Text = "Require either condition";
		this.optMethodDeclarationsEitherCondition.UseVisualStyleBackColor = true;
		//
		//optMethodDeclarationsBothConditions
		//
		this.optMethodDeclarationsBothConditions.Checked = true;
		this.optMethodDeclarationsBothConditions.Location = new System.Drawing.Point(12, 9);
		this.optMethodDeclarationsBothConditions.Name = "optMethodDeclarationsBothConditions";
		this.optMethodDeclarationsBothConditions.Size = new System.Drawing.Size(240, 24);
		this.optMethodDeclarationsBothConditions.TabIndex = 0;
		this.optMethodDeclarationsBothConditions.TabStop = true;
		this.optMethodDeclarationsBothConditions.Text = "Require both conditions";
		this.optMethodDeclarationsBothConditions.UseVisualStyleBackColor = true;
		//
		//lblMethodDeclarationsMinimumLineLength
		//
		this.lblMethodDeclarationsMinimumLineLength.Location = new System.Drawing.Point(38, 154);
		this.lblMethodDeclarationsMinimumLineLength.Name = "lblMethodDeclarationsMinimumLineLength";
		this.lblMethodDeclarationsMinimumLineLength.Size = new System.Drawing.Size(316, 20);
		this.lblMethodDeclarationsMinimumLineLength.TabIndex = 62;
		this.lblMethodDeclarationsMinimumLineLength.Text = "Minimum line length in characters";
		//
		//numMethodDeclarationsMinimumLineLength
		//
		this.numMethodDeclarationsMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.Location = new System.Drawing.Point(358, 151);
		this.numMethodDeclarationsMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.Name = "numMethodDeclarationsMinimumLineLength";
		this.numMethodDeclarationsMinimumLineLength.Size = new System.Drawing.Size(44, 27);
		this.numMethodDeclarationsMinimumLineLength.TabIndex = 63;
		this.numMethodDeclarationsMinimumLineLength.Value = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.ValueChanged += new System.EventHandler(this.numMethodDeclarationsMinimumLineLength_ValueChanged);
		//
		//chkMethodDeclarationsFirstItemOnNewLine
		//
		this.chkMethodDeclarationsFirstItemOnNewLine.Location = new System.Drawing.Point(42, 42);
		this.chkMethodDeclarationsFirstItemOnNewLine.Name = "chkMethodDeclarationsFirstItemOnNewLine";
		this.chkMethodDeclarationsFirstItemOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodDeclarationsFirstItemOnNewLine.TabIndex = 57;
		this.chkMethodDeclarationsFirstItemOnNewLine.Text = "First parameter on new line";
		this.chkMethodDeclarationsFirstItemOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodDeclarationsFirstItemOnNewLine.CheckedChanged += new System.EventHandler(this.chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged);
		//
		//txtMethodDeclarationsScheme
		//
		this.txtMethodDeclarationsScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtMethodDeclarationsScheme.Font = new System.Drawing.Font("Consolas", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtMethodDeclarationsScheme.Location = new System.Drawing.Point(358, 12);
		this.txtMethodDeclarationsScheme.Multiline = true;
		this.txtMethodDeclarationsScheme.Name = "txtMethodDeclarationsScheme";
		this.txtMethodDeclarationsScheme.ReadOnly = true;
		this.txtMethodDeclarationsScheme.Size = new System.Drawing.Size(323, 79);
		this.txtMethodDeclarationsScheme.TabIndex = 64;
		//
		//lblMethodDeclarationsMinimumItems
		//
		this.lblMethodDeclarationsMinimumItems.Location = new System.Drawing.Point(38, 124);
		this.lblMethodDeclarationsMinimumItems.Name = "lblMethodDeclarationsMinimumItems";
		this.lblMethodDeclarationsMinimumItems.Size = new System.Drawing.Size(316, 20);
		this.lblMethodDeclarationsMinimumItems.TabIndex = 60;
		this.lblMethodDeclarationsMinimumItems.Text = "Minimum number of parameters";
		//
		//numMethodDeclarationsMinimumItems
		//
		this.numMethodDeclarationsMinimumItems.Location = new System.Drawing.Point(358, 121);
		this.numMethodDeclarationsMinimumItems.Maximum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumItems.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodDeclarationsMinimumItems.Name = "numMethodDeclarationsMinimumItems";
		this.numMethodDeclarationsMinimumItems.Size = new System.Drawing.Size(44, 27);
		this.numMethodDeclarationsMinimumItems.TabIndex = 61;
		this.numMethodDeclarationsMinimumItems.Value = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodDeclarationsMinimumItems.ValueChanged += new System.EventHandler(this.numMethodDeclarationsMinimumItems_ValueChanged);
		//
		//chkMethodDeclarationsIndentClosingParenthesis
		//
		this.chkMethodDeclarationsIndentClosingParenthesis.Location = new System.Drawing.Point(72, 92);
		this.chkMethodDeclarationsIndentClosingParenthesis.Name = "chkMethodDeclarationsIndentClosingParenthesis";
		this.chkMethodDeclarationsIndentClosingParenthesis.Size = new System.Drawing.Size(308, 24);
		this.chkMethodDeclarationsIndentClosingParenthesis.TabIndex = 59;
		this.chkMethodDeclarationsIndentClosingParenthesis.Text = "Indent closing parenthesis";
		this.chkMethodDeclarationsIndentClosingParenthesis.UseVisualStyleBackColor = true;
		this.chkMethodDeclarationsIndentClosingParenthesis.CheckedChanged += new System.EventHandler(this.chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged);
		//
		//chkMethodDeclarationsClosingParenthesisOnNewLine
		//
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Location = new System.Drawing.Point(42, 67);
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Name = "chkMethodDeclarationsClosingParenthesisOnNewLine";
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.TabIndex = 58;
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.CheckedChanged += new System.EventHandler(this.chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged);
		//
		//chkBreakMethodDeclarations
		//
		this.chkBreakMethodDeclarations.Location = new System.Drawing.Point(12, 12);
		this.chkBreakMethodDeclarations.Name = "chkBreakMethodDeclarations";
		this.chkBreakMethodDeclarations.Size = new System.Drawing.Size(340, 24);
		this.chkBreakMethodDeclarations.TabIndex = 56;
		this.chkBreakMethodDeclarations.Text = "Break on parameters";
		this.chkBreakMethodDeclarations.UseVisualStyleBackColor = true;
		this.chkBreakMethodDeclarations.CheckedChanged += new System.EventHandler(this.chkBreakMethodDeclarations_CheckedChanged);
		//
		//tabMethodCalls
		//
		this.tabMethodCalls.BackColor = System.Drawing.SystemColors.Window;
		this.tabMethodCalls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabMethodCalls.Controls.Add(this.panMethodCalls);
		this.tabMethodCalls.Controls.Add(this.lblMethodCallsMinimumLineLength);
		this.tabMethodCalls.Controls.Add(this.numMethodCallsMinimumLineLength);
		this.tabMethodCalls.Controls.Add(this.chkMethodCallsFirstItemOnNewLine);
		this.tabMethodCalls.Controls.Add(this.txtMethodCallsScheme);
		this.tabMethodCalls.Controls.Add(this.lblMethodCallsMinimumItems);
		this.tabMethodCalls.Controls.Add(this.numMethodCallsMinimumItems);
		this.tabMethodCalls.Controls.Add(this.chkMethodCallsIndentClosingParenthesis);
		this.tabMethodCalls.Controls.Add(this.chkMethodCallsClosingParenthesisOnNewLine);
		this.tabMethodCalls.Controls.Add(this.chkBreakMethodCalls);
		this.tabMethodCalls.Location = new System.Drawing.Point(4, 32);
		this.tabMethodCalls.Name = "tabMethodCalls";
		this.tabMethodCalls.Size = new System.Drawing.Size(695, 242);
		this.tabMethodCalls.TabIndex = 11;
		this.tabMethodCalls.Text = "Method Calls";
		//
		//panMethodCalls
		//
		this.panMethodCalls.Controls.Add(this.optMethodCallsEitherCondition);
		this.panMethodCalls.Controls.Add(this.optMethodCallsBothConditions);
		this.panMethodCalls.Location = new System.Drawing.Point(409, 115);
		this.panMethodCalls.Name = "panMethodCalls";
		this.panMethodCalls.Size = new System.Drawing.Size(255, 64);
		this.panMethodCalls.TabIndex = 75;
		//
		//optMethodCallsEitherCondition
		//
		this.optMethodCallsEitherCondition.Location = new System.Drawing.Point(12, 34);
		this.optMethodCallsEitherCondition.Name = "optMethodCallsEitherCondition";
		this.optMethodCallsEitherCondition.Size = new System.Drawing.Size(240, 24);
		this.optMethodCallsEitherCondition.TabIndex = 1;
		this.optMethodCallsEitherCondition.Text = "Require either condition";
		this.optMethodCallsEitherCondition.UseVisualStyleBackColor = true;
		//
		//optMethodCallsBothConditions
		//
		this.optMethodCallsBothConditions.Checked = true;
		this.optMethodCallsBothConditions.Location = new System.Drawing.Point(12, 9);
		this.optMethodCallsBothConditions.Name = "optMethodCallsBothConditions";
		this.optMethodCallsBothConditions.Size = new System.Drawing.Size(240, 24);
		this.optMethodCallsBothConditions.TabIndex = 0;
		this.optMethodCallsBothConditions.TabStop = true;
		this.optMethodCallsBothConditions.Text = "Require both conditions";
		this.optMethodCallsBothConditions.UseVisualStyleBackColor = true;
		//
		//lblMethodCallsMinimumLineLength
		//
		this.lblMethodCallsMinimumLineLength.Location = new System.Drawing.Point(38, 154);
		this.lblMethodCallsMinimumLineLength.Name = "lblMethodCallsMinimumLineLength";
		this.lblMethodCallsMinimumLineLength.Size = new System.Drawing.Size(316, 20);
		this.lblMethodCallsMinimumLineLength.TabIndex = 72;
		this.lblMethodCallsMinimumLineLength.Text = "Minimum line length in characters";
		//
		//numMethodCallsMinimumLineLength
		//
		this.numMethodCallsMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.Location = new System.Drawing.Point(358, 151);
		this.numMethodCallsMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.Name = "numMethodCallsMinimumLineLength";
		this.numMethodCallsMinimumLineLength.Size = new System.Drawing.Size(44, 27);
		this.numMethodCallsMinimumLineLength.TabIndex = 73;
		this.numMethodCallsMinimumLineLength.Value = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.ValueChanged += new System.EventHandler(this.numMethodCallsMinimumLineLength_ValueChanged);
		//
		//chkMethodCallsFirstItemOnNewLine
		//
		this.chkMethodCallsFirstItemOnNewLine.Location = new System.Drawing.Point(42, 42);
		this.chkMethodCallsFirstItemOnNewLine.Name = "chkMethodCallsFirstItemOnNewLine";
		this.chkMethodCallsFirstItemOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodCallsFirstItemOnNewLine.TabIndex = 67;
		this.chkMethodCallsFirstItemOnNewLine.Text = "First argument on new line";
		this.chkMethodCallsFirstItemOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodCallsFirstItemOnNewLine.CheckedChanged += new System.EventHandler(this.chkMethodCallsFirstItemOnNewLine_CheckedChanged);
		//
		//txtMethodCallsScheme
		//
		this.txtMethodCallsScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtMethodCallsScheme.Font = new System.Drawing.Font("Consolas", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtMethodCallsScheme.Location = new System.Drawing.Point(358, 12);
		this.txtMethodCallsScheme.Multiline = true;
		this.txtMethodCallsScheme.Name = "txtMethodCallsScheme";
		this.txtMethodCallsScheme.ReadOnly = true;
		this.txtMethodCallsScheme.Size = new System.Drawing.Size(323, 79);
		this.txtMethodCallsScheme.TabIndex = 74;
		//
		//lblMethodCallsMinimumItems
		//
		this.lblMethodCallsMinimumItems.Location = new System.Drawing.Point(38, 124);
		this.lblMethodCallsMinimumItems.Name = "lblMethodCallsMinimumItems";
		this.lblMethodCallsMinimumItems.Size = new System.Drawing.Size(316, 20);
		this.lblMethodCallsMinimumItems.TabIndex = 70;
		this.lblMethodCallsMinimumItems.Text = "Minimum number of arguments";
		//
		//numMethodCallsMinimumItems
		//
		this.numMethodCallsMinimumItems.Location = new System.Drawing.Point(358, 121);
		this.numMethodCallsMinimumItems.Maximum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumItems.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodCallsMinimumItems.Name = "numMethodCallsMinimumItems";
		this.numMethodCallsMinimumItems.Size = new System.Drawing.Size(44, 27);
		this.numMethodCallsMinimumItems.TabIndex = 71;
		this.numMethodCallsMinimumItems.Value = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodCallsMinimumItems.ValueChanged += new System.EventHandler(this.numMethodCallsMinimumItems_ValueChanged);
		//
		//chkMethodCallsIndentClosingParenthesis
		//
		this.chkMethodCallsIndentClosingParenthesis.Location = new System.Drawing.Point(72, 92);
		this.chkMethodCallsIndentClosingParenthesis.Name = "chkMethodCallsIndentClosingParenthesis";
		this.chkMethodCallsIndentClosingParenthesis.Size = new System.Drawing.Size(311, 24);
		this.chkMethodCallsIndentClosingParenthesis.TabIndex = 69;
		this.chkMethodCallsIndentClosingParenthesis.Text = "Indent closing parenthesis";
		this.chkMethodCallsIndentClosingParenthesis.UseVisualStyleBackColor = true;
		this.chkMethodCallsIndentClosingParenthesis.CheckedChanged += new System.EventHandler(this.chkMethodCallsIndentClosingParenthesis_CheckedChanged);
		//
		//chkMethodCallsClosingParenthesisOnNewLine
		//
		this.chkMethodCallsClosingParenthesisOnNewLine.Location = new System.Drawing.Point(42, 67);
		this.chkMethodCallsClosingParenthesisOnNewLine.Name = "chkMethodCallsClosingParenthesisOnNewLine";
		this.chkMethodCallsClosingParenthesisOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodCallsClosingParenthesisOnNewLine.TabIndex = 68;
		this.chkMethodCallsClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
		this.chkMethodCallsClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodCallsClosingParenthesisOnNewLine.CheckedChanged += new System.EventHandler(this.chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged);
		//
		//chkBreakMethodCalls
		//
		this.chkBreakMethodCalls.Location = new System.Drawing.Point(12, 12);
		this.chkBreakMethodCalls.Name = "chkBreakMethodCalls";
		this.chkBreakMethodCalls.Size = new System.Drawing.Size(340, 24);
		this.chkBreakMethodCalls.TabIndex = 66;
		this.chkBreakMethodCalls.Text = "Break on arguments";
		this.chkBreakMethodCalls.UseVisualStyleBackColor = true;
		this.chkBreakMethodCalls.CheckedChanged += new System.EventHandler(this.chkBreakMethodCalls_CheckedChanged);
		//
		//tabStringLiteralConcatenation
		//
		this.tabStringLiteralConcatenation.BackColor = System.Drawing.SystemColors.Window;
		this.tabStringLiteralConcatenation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabStringLiteralConcatenation.Controls.Add(this.lblStringConcatenationMinimumLineLength);
		this.tabStringLiteralConcatenation.Controls.Add(this.numStringConcatenationMinimumLineLength);
		this.tabStringLiteralConcatenation.Controls.Add(this.txtStringConcatenationSchema);
		this.tabStringLiteralConcatenation.Controls.Add(this.chkBreakStringLiteralConcatenation);
		this.tabStringLiteralConcatenation.Controls.Add(this.optLinesEndWithConcatenationOperator);
		this.tabStringLiteralConcatenation.Controls.Add(this.optLinesStartWithConcatenationOperator);
		this.tabStringLiteralConcatenation.Location = new System.Drawing.Point(4, 32);
		this.tabStringLiteralConcatenation.Name = "tabStringLiteralConcatenation";
		this.tabStringLiteralConcatenation.Size = new System.Drawing.Size(695, 242);
		this.tabStringLiteralConcatenation.TabIndex = 13;
		this.tabStringLiteralConcatenation.Text = "String Literal Concatenation";
		//
		//lblStringConcatenationMinimumLineLength
		//
		this.lblStringConcatenationMinimumLineLength.Location = new System.Drawing.Point(42, 99);
		this.lblStringConcatenationMinimumLineLength.Name = "lblStringConcatenationMinimumLineLength";
		this.lblStringConcatenationMinimumLineLength.Size = new System.Drawing.Size(324, 20);
		this.lblStringConcatenationMinimumLineLength.TabIndex = 62;
		this.lblStringConcatenationMinimumLineLength.Text = "Minimum line length in characters";
		//
		//numStringConcatenationMinimumLineLength
		//
		this.numStringConcatenationMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.Location = new System.Drawing.Point(371, 96);
		this.numStringConcatenationMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.Name = "numStringConcatenationMinimumLineLength";
		this.numStringConcatenationMinimumLineLength.Size = new System.Drawing.Size(44, 27);
		this.numStringConcatenationMinimumLineLength.TabIndex = 63;
		this.numStringConcatenationMinimumLineLength.Value = new decimal(new int[] {50, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.ValueChanged += new System.EventHandler(this.numStringConcatenationMinimumLineLength_ValueChanged);
		//
		//txtStringConcatenationSchema
		//
		this.txtStringConcatenationSchema.BackColor = System.Drawing.SystemColors.Window;
		this.txtStringConcatenationSchema.Font = new System.Drawing.Font("Consolas", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtStringConcatenationSchema.Location = new System.Drawing.Point(12, 132);
		this.txtStringConcatenationSchema.Multiline = true;
		this.txtStringConcatenationSchema.Name = "txtStringConcatenationSchema";
		this.txtStringConcatenationSchema.ReadOnly = true;
		this.txtStringConcatenationSchema.Size = new System.Drawing.Size(670, 98);
		this.txtStringConcatenationSchema.TabIndex = 64;
		//
		//chkBreakStringLiteralConcatenation
		//
		this.chkBreakStringLiteralConcatenation.Location = new System.Drawing.Point(12, 12);
		this.chkBreakStringLiteralConcatenation.Name = "chkBreakStringLiteralConcatenation";
		this.chkBreakStringLiteralConcatenation.Size = new System.Drawing.Size(390, 24);
		this.chkBreakStringLiteralConcatenation.TabIndex = 59;
		this.chkBreakStringLiteralConcatenation.Text = "Break on concatenation operator";
		this.chkBreakStringLiteralConcatenation.UseVisualStyleBackColor = true;
		this.chkBreakStringLiteralConcatenation.CheckedChanged += new System.EventHandler(this.chkBreakStringLiteralConcatenation_CheckedChanged);
		//
		//optLinesEndWithConcatenationOperator
		//
		this.optLinesEndWithConcatenationOperator.Location = new System.Drawing.Point(42, 67);
		this.optLinesEndWithConcatenationOperator.Name = "optLinesEndWithConcatenationOperator";
		this.optLinesEndWithConcatenationOperator.Size = new System.Drawing.Size(419, 24);
		this.optLinesEndWithConcatenationOperator.TabIndex = 61;
		this.optLinesEndWithConcatenationOperator.Text = "Lines end with concatenation operator";
		this.optLinesEndWithConcatenationOperator.UseVisualStyleBackColor = true;
		this.optLinesEndWithConcatenationOperator.CheckedChanged += new System.EventHandler(this.optLinesEndWithConcatenationOperator_CheckedChanged);
		//
		//optLinesStartWithConcatenationOperator
		//
		this.optLinesStartWithConcatenationOperator.Checked = true;
		this.optLinesStartWithConcatenationOperator.Location = new System.Drawing.Point(42, 42);
		this.optLinesStartWithConcatenationOperator.Name = "optLinesStartWithConcatenationOperator";
		this.optLinesStartWithConcatenationOperator.Size = new System.Drawing.Size(419, 24);
		this.optLinesStartWithConcatenationOperator.TabIndex = 60;
		this.optLinesStartWithConcatenationOperator.TabStop = true;
		this.optLinesStartWithConcatenationOperator.Text = "Lines start with concatenation operator";
		this.optLinesStartWithConcatenationOperator.UseVisualStyleBackColor = true;
		this.optLinesStartWithConcatenationOperator.CheckedChanged += new System.EventHandler(this.optLinesStartWithConcatenationOperator_CheckedChanged);
		//
		//tabLINQ
		//
		this.tabLINQ.BackColor = System.Drawing.SystemColors.Window;
		this.tabLINQ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabLINQ.Controls.Add(this.chkStartLINQQueriesOnNewLine);
		this.tabLINQ.Controls.Add(this.chkBreakLINQQueriesOnKeywords);
		this.tabLINQ.Location = new System.Drawing.Point(4, 32);
		this.tabLINQ.Name = "tabLINQ";
		this.tabLINQ.Size = new System.Drawing.Size(695, 242);
		this.tabLINQ.TabIndex = 12;
		this.tabLINQ.Text = "LINQ";
		//
		//chkStartLINQQueriesOnNewLine
		//
		this.chkStartLINQQueriesOnNewLine.Location = new System.Drawing.Point(12, 12);
		this.chkStartLINQQueriesOnNewLine.Name = "chkStartLINQQueriesOnNewLine";
		this.chkStartLINQQueriesOnNewLine.Size = new System.Drawing.Size(351, 24);
		this.chkStartLINQQueriesOnNewLine.TabIndex = 50;
		this.chkStartLINQQueriesOnNewLine.Text = "Start LINQ queries on a new line";
		this.chkStartLINQQueriesOnNewLine.UseVisualStyleBackColor = true;
		//
		//chkBreakLINQQueriesOnKeywords
		//
		this.chkBreakLINQQueriesOnKeywords.Location = new System.Drawing.Point(12, 37);
		this.chkBreakLINQQueriesOnKeywords.Name = "chkBreakLINQQueriesOnKeywords";
		this.chkBreakLINQQueriesOnKeywords.Size = new System.Drawing.Size(351, 24);
		this.chkBreakLINQQueriesOnKeywords.TabIndex = 51;
		this.chkBreakLINQQueriesOnKeywords.Text = "Break LINQ queries on keywords";
		this.chkBreakLINQQueriesOnKeywords.UseVisualStyleBackColor = true;
		//
		//frmWhiteSpaceFormatting
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(727, 341);
		this.Controls.Add(this.tabMain);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmWhiteSpaceFormatting";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.tabMain.ResumeLayout(false);
		this.tabBraces.ResumeLayout(false);
		this.tabBraces.PerformLayout();
		this.tabIndentation.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.numTabSize).EndInit();
		this.tabSpacing.ResumeLayout(false);
		this.tabSpacing.PerformLayout();
		this.tabLineEndings.ResumeLayout(false);
		this.tabPointers.ResumeLayout(false);
		this.tabControlStatements.ResumeLayout(false);
		this.tabControlStatements.PerformLayout();
		this.panControlStructures.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumLineLength).EndInit();
		((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumConditions).EndInit();
		this.tabMethodDeclarations.ResumeLayout(false);
		this.tabMethodDeclarations.PerformLayout();
		this.panMethodDeclarations.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.numMethodDeclarationsMinimumLineLength).EndInit();
		((System.ComponentModel.ISupportInitialize)this.numMethodDeclarationsMinimumItems).EndInit();
		this.tabMethodCalls.ResumeLayout(false);
		this.tabMethodCalls.PerformLayout();
		this.panMethodCalls.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.numMethodCallsMinimumLineLength).EndInit();
		((System.ComponentModel.ISupportInitialize)this.numMethodCallsMinimumItems).EndInit();
		this.tabStringLiteralConcatenation.ResumeLayout(false);
		this.tabStringLiteralConcatenation.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.numStringConcatenationMinimumLineLength).EndInit();
		this.tabLINQ.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private System.Windows.Forms.Button cmdCancel;

	private System.Windows.Forms.Button cmdOK;

	private System.Windows.Forms.TabControl tabMain;

	private System.Windows.Forms.TabPage tabBraces;

	private System.Windows.Forms.CheckBox chkRegardCommentsAsStatements;

	private System.Windows.Forms.CheckBox chkPlaceWhileOnSameLineAsClosingBrace;

	private System.Windows.Forms.CheckBox chkPlaceElseAndCatchOnSameLineAsClosingBrace;

	private System.Windows.Forms.CheckBox chkRemoveBracesForSingleStatementBlocks;

	/// <summary>
	/// This is a read-only, multiline box whose text is replaced wholesale by
	/// UpdateBracesSchemaDisplay.
	/// </summary>
	private System.Windows.Forms.TextBox txtBracesScheme;

	private System.Windows.Forms.CheckBox chkIndentBraces;

	private System.Windows.Forms.RadioButton optOpeningBracesOnSeparateLine;

	private System.Windows.Forms.RadioButton optOpeningBracesOnSameLine;

	private System.Windows.Forms.TabPage tabIndentation;

	private System.Windows.Forms.Label lblIndentType;

	private System.Windows.Forms.RadioButton optSpaces;

	private System.Windows.Forms.RadioButton optTabs;

	private System.Windows.Forms.Label lblIndentLength;

	/// <summary>
	/// Limited to 2 through 8 by the designer, with a designer default of 4 that the constructor
	/// overwrites.
	/// </summary>
	private System.Windows.Forms.NumericUpDown numTabSize;

	private System.Windows.Forms.TabPage tabSpacing;

	private System.Windows.Forms.TextBox txtSelectedScheme;

	private System.Windows.Forms.CheckBox chkUseSpacesAroundUnaryOperators;

	private System.Windows.Forms.CheckBox chkUseSpacesAroundBinaryOperators;

	private System.Windows.Forms.CheckBox chkUseSpaceAfterKeywordsInControlFlow;

	private System.Windows.Forms.CheckBox chkPadBraceInitializers;

	private System.Windows.Forms.CheckBox chkPadBracketContents;

	private System.Windows.Forms.CheckBox chkPadParenthesisContents;

	/// <summary>
	/// This page is removed for VB targets or when App.HasFixedLineEndings is set, and in those
	/// cases the two radios on it are neither loaded nor saved.
	/// </summary>
	private System.Windows.Forms.TabPage tabLineEndings;

	private System.Windows.Forms.RadioButton optSlashN;

	private System.Windows.Forms.RadioButton optSlashRSlashN;

	/// <summary>
	/// This page is kept only for C++ targets, although its radios are loaded and saved in every
	/// case.
	/// </summary>
	private System.Windows.Forms.TabPage tabPointers;

	private System.Windows.Forms.Label label3;

	private System.Windows.Forms.RadioButton optPointerCharsBeforeName;

	private System.Windows.Forms.RadioButton optPointerCharsAfterType;

	private System.Windows.Forms.CheckBox chkSpaceAfterCommentToken;

	private System.Windows.Forms.TabPage tabControlStatements;

	private System.Windows.Forms.TabPage tabMethodDeclarations;

	private System.Windows.Forms.TabPage tabMethodCalls;

	private System.Windows.Forms.TabPage tabLINQ;

	private System.Windows.Forms.CheckBox chkStartLINQQueriesOnNewLine;

	private System.Windows.Forms.CheckBox chkBreakLINQQueriesOnKeywords;

	private System.Windows.Forms.Panel panMethodCalls;

	private System.Windows.Forms.RadioButton optMethodCallsEitherCondition;

	private System.Windows.Forms.RadioButton optMethodCallsBothConditions;

	private System.Windows.Forms.Label lblMethodCallsMinimumLineLength;

	private System.Windows.Forms.NumericUpDown numMethodCallsMinimumLineLength;

	private System.Windows.Forms.CheckBox chkMethodCallsFirstItemOnNewLine;

	private System.Windows.Forms.TextBox txtMethodCallsScheme;

	private System.Windows.Forms.Label lblMethodCallsMinimumItems;

	private System.Windows.Forms.NumericUpDown numMethodCallsMinimumItems;

	private System.Windows.Forms.CheckBox chkMethodCallsIndentClosingParenthesis;

	private System.Windows.Forms.CheckBox chkMethodCallsClosingParenthesisOnNewLine;

	private System.Windows.Forms.CheckBox chkBreakMethodCalls;

	private System.Windows.Forms.Panel panMethodDeclarations;

	private System.Windows.Forms.RadioButton optMethodDeclarationsEitherCondition;

	private System.Windows.Forms.RadioButton optMethodDeclarationsBothConditions;

	private System.Windows.Forms.Label lblMethodDeclarationsMinimumLineLength;

	private System.Windows.Forms.NumericUpDown numMethodDeclarationsMinimumLineLength;

	private System.Windows.Forms.CheckBox chkMethodDeclarationsFirstItemOnNewLine;

	private System.Windows.Forms.TextBox txtMethodDeclarationsScheme;

	private System.Windows.Forms.Label lblMethodDeclarationsMinimumItems;

	private System.Windows.Forms.NumericUpDown numMethodDeclarationsMinimumItems;

	private System.Windows.Forms.CheckBox chkMethodDeclarationsIndentClosingParenthesis;

	private System.Windows.Forms.CheckBox chkMethodDeclarationsClosingParenthesisOnNewLine;

	private System.Windows.Forms.CheckBox chkBreakMethodDeclarations;

	/// <summary>
	/// This panel holds the both/either radios as a separate group so they do not interact with the
	/// logical-operator radios on the same page. It is moved up together with the threshold
	/// controls for VB targets.
	/// </summary>
	private System.Windows.Forms.Panel panControlStructures;

	private System.Windows.Forms.RadioButton optControlStructuresEitherCondition;

	private System.Windows.Forms.RadioButton optControlStructuresBothConditions;

	private System.Windows.Forms.Label lblControlStructuresMinimumLineLength;

	private System.Windows.Forms.NumericUpDown numControlStructuresMinimumLineLength;

	private System.Windows.Forms.CheckBox chkControlStructuresFirstConditionOnNewLine;

	private System.Windows.Forms.TextBox txtControlHeadersScheme;

	private System.Windows.Forms.Label lblControlStructuresMinimumConditions;

	private System.Windows.Forms.NumericUpDown numControlStructuresMinimumConditions;

	private System.Windows.Forms.CheckBox chkControlStructuresIndentClosingParenthesis;

	private System.Windows.Forms.CheckBox chkControlStructuresClosingParenthesisOnNewLine;

	private System.Windows.Forms.CheckBox chkBreakControlStatements;

	private System.Windows.Forms.RadioButton optLinesEndWithLogicalOps;

	private System.Windows.Forms.RadioButton optLinesStartWithLogicalOps;

	private System.Windows.Forms.TabPage tabStringLiteralConcatenation;

	private System.Windows.Forms.Label lblStringConcatenationMinimumLineLength;

	/// <summary>
	/// The range is 10 to 200 in steps of 10. The designer default of 50 is replaced by the stored
	/// value during construction.
	/// </summary>
	private System.Windows.Forms.NumericUpDown numStringConcatenationMinimumLineLength;

	private System.Windows.Forms.TextBox txtStringConcatenationSchema;

	private System.Windows.Forms.CheckBox chkBreakStringLiteralConcatenation;

	private System.Windows.Forms.RadioButton optLinesEndWithConcatenationOperator;

	private System.Windows.Forms.RadioButton optLinesStartWithConcatenationOperator;

	private System.Windows.Forms.Label label6;
	#endregion

}
