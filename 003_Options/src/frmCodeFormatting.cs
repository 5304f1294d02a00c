/*
 * Modal dialog that loads the code formatting settings from Options.Formatting and
 * Options.CodeStyle into tabbed pages, lets the user edit them, and writes them back only when OK
 * is pressed. The constructor first drops the tabs that do not apply to the current App source and
 * target languages. It then loads each section while that section's loading flag is set, so change
 * handlers that fire during loading skip the preview rebuild, and afterwards calls the section's
 * Update*Scheme method once. From then on, most checkboxes, radio buttons and number boxes route
 * through handlers to their section's Update*Scheme, which asks Options for a sample text and
 * shows it in a read-only box. The Enable* helpers and the closing-parenthesis handlers keep
 * dependent controls greyed out, Cancel closes without touching Options, and OK copies the control
 * states back.
 */
using System;
using System.Collections.Generic;

internal class frmCodeFormatting : FormBase
{
	/// <summary>
	/// Each flag is true only while the constructor loads its section, so that section's
	/// Update*Scheme returns at once; being readonly, they can only change inside the constructor
	/// and are false once it finishes.
	/// </summary>
	private readonly bool loadingBraces;
	private readonly bool loadingSpacing;
	private readonly bool loadingControlStatements;
	private readonly bool loadingMethodDeclarations;
	private readonly bool loadingMethodCalls;
	private readonly bool loadingStringConcatenation;

	/// <summary>
	/// Disposed in Dispose when not null; InitializeComponent does not create it.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	/// <summary>
	/// Pages are removed from this control at runtime, so tab indexes depend on the current
	/// language pair.
	/// </summary>
	private System.Windows.Forms.TabControl tabMain;
	private System.Windows.Forms.TabPage tabBraces;
	private System.Windows.Forms.CheckBox chkRegardCommentsAsStatements;
	private System.Windows.Forms.CheckBox chkPlaceWhileOnSameLineAsClosingBrace;
	private System.Windows.Forms.CheckBox chkPlaceElseAndCatchOnSameLineAsClosingBrace;
	private System.Windows.Forms.CheckBox chkRemoveBracesForSingleStatementBlocks;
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
	/// The designer limits this to 2..8 with a default of 4; SaveGeneral casts its decimal Value to
	/// int.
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
	private System.Windows.Forms.TabPage tabLineEndings;
	private System.Windows.Forms.RadioButton optSlashN;
	private System.Windows.Forms.RadioButton optSlashRSlashN;
	private System.Windows.Forms.TabPage tabPointers;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.RadioButton optPointerCharsBeforeName;
	private System.Windows.Forms.RadioButton optPointerCharsAfterType;
	private System.Windows.Forms.CheckBox chkSpaceAfterCommentToken;
	private System.Windows.Forms.TabPage tabVBTargetArrays;
	private System.Windows.Forms.CheckBox chkImplicitArrayCreation;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.RadioButton optArraySpecAfterIdentifierName;
	private System.Windows.Forms.RadioButton optArraySpecAfterTypeName;
	private System.Windows.Forms.TabPage tabVBTargetNullables;
	private System.Windows.Forms.RadioButton optNullableTypeLongSyntax;
	private System.Windows.Forms.RadioButton optNullableTokenAfterIdentifierName;
	private System.Windows.Forms.RadioButton optNullableTokenAfterTypeName;
	private System.Windows.Forms.TabPage tabVBTargetOther;
	private System.Windows.Forms.CheckBox chkOmitByVal;
	private System.Windows.Forms.CheckBox chkUseGenerousLineSpacing;
	private System.Windows.Forms.CheckBox chkOmitParenthesesOnPropertyDeclarations;
	private System.Windows.Forms.CheckBox chkUseAsNew;
	private System.Windows.Forms.CheckBox chkUseImplicitLineContinuations;
	private System.Windows.Forms.CheckBox chkUseSingleLineIfStatements;
	private System.Windows.Forms.CheckBox chkOmitParenthesesOnDefaultConstructorCalls;
	private System.Windows.Forms.CheckBox chkIncludeNextTags;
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
	private System.Windows.Forms.NumericUpDown numStringConcatenationMinimumLineLength;
	private System.Windows.Forms.TextBox txtStringConcatenationSchema;
	private System.Windows.Forms.CheckBox chkBreakStringLiteralConcatenation;
	private System.Windows.Forms.RadioButton optLinesEndWithConcatenationOperator;
	private System.Windows.Forms.RadioButton optLinesStartWithConcatenationOperator;
	private System.Windows.Forms.Label label6;

	/// <summary>
	/// initialTabIndex selects a page by index after the unused tabs are removed; -1 or less leaves
	/// the first remaining page selected.
	/// </summary>
	public frmCodeFormatting(int initialTabIndex)
	{

		// This call is required by the Windows Form Designer.
		InitializeComponent();

		// Replaces the "<set at runtime>" placeholder title set by InitializeComponent.
		Text = "Code Formatting Options";

		// VB and Python targets get no line-ending choice, so the radio buttons keep their
		// designer state (\r\n checked).
		if (App.TargetIsVB || App.TargetIsPython)
			tabMain.TabPages.Remove(tabLineEndings);
		// The pointer placement page is only kept when the source language is C++.
		if (! App.SourceIsCpp)
			tabMain.TabPages.Remove(tabPointers);
		// The LINQ page is only kept for VB to C# or C# to VB conversion.
		if (!(App.VBToCSharp || App.CSharpToVB))
			tabMain.TabPages.Remove(tabLINQ);

		// A VB target loses the braces and spacing pages, and every other target loses the VB
		// array and VB "other" pages.
		if (App.TargetIsVB)
		{
			// The braces and spacing controls are still loaded and saved below, so for a VB target
			// their stored values are written back unchanged.
			tabMain.TabPages.Remove(tabBraces);
			tabMain.TabPages.Remove(tabSpacing);
		}
		else
		{
			tabMain.TabPages.Remove(tabVBTargetArrays);
			tabMain.TabPages.Remove(tabVBTargetOther);
		}

		// Nullable syntax options are only shown for C# to VB conversion.
		if (! App.CSharpToVB)
			tabMain.TabPages.Remove(tabVBTargetNullables);




		// General

		numTabSize.Value = Options.Formatting.IndentLength;

		// The designer already checks optTabs, so when UseTabs is true no CheckedChanged fires;
		// that is why the label is set explicitly just below.
		if (Options.Formatting.UseTabs)
			optTabs.Checked = true;
		else
			optSpaces.Checked = true;

		// Without this call the label would keep its "<set at runtime>" placeholder whenever
		// optTabs was already checked.
		UpdateIndentLengthLabel();


		// Line endings

		if (!(App.TargetIsVB || App.TargetIsPython))
		{
			// Only loaded when the line-endings page is kept; otherwise optSlashN stays unchecked.
			if (Options.Formatting.UnixLineEndings)
				optSlashN.Checked = true;
			else
				optSlashRSlashN.Checked = true;
		}



		// Event hookups

		chkRegardCommentsAsStatements.CheckedChanged += chkRegardCommentsAsStatements_CheckedChanged;
		// The braces handlers are attached in code rather than in InitializeComponent, before the
		// braces are loaded, so they fire during loading but UpdateBracesScheme returns early
		// while loadingBraces is true.
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.CheckedChanged += chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged;
		chkIndentBraces.CheckedChanged += chkIndentBraces_CheckedChanged;
		optOpeningBracesOnSeparateLine.CheckedChanged += optOpeningBracesOnSeparateLine_CheckedChanged;
		optOpeningBracesOnSameLine.CheckedChanged += optOpeningBracesOnSameLine_CheckedChanged;
		chkRemoveBracesForSingleStatementBlocks.CheckedChanged += chkRemoveBracesForSingleStatementBlocks_CheckedChanged;



		// Braces

		loadingBraces = true;

		// Both radio buttons are set from the one flag so exactly one is checked.
		optOpeningBracesOnSameLine.Checked = Options.CodeStyle.OpenBraceOnSameLine;
		optOpeningBracesOnSeparateLine.Checked = ! Options.CodeStyle.OpenBraceOnSameLine;
		chkIndentBraces.Checked = Options.CodeStyle.IndentBraces;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked = Options.CodeStyle.ElseOnClosingBraceLine;
		chkPlaceWhileOnSameLineAsClosingBrace.Checked = Options.CodeStyle.WhileOnClosingBraceLine;
		// Turning this on fires its handler, which enables chkRegardCommentsAsStatements even
		// during loading.
		chkRemoveBracesForSingleStatementBlocks.Checked = Options.CodeStyle.RemoveBracesForSingleStatements;
		// Comments-as-statements only matters when braces are removed; otherwise the box is
		// disabled and keeps its unchecked designer state, which SaveBraces turns into a stored
		// false.
		if (Options.CodeStyle.RemoveBracesForSingleStatements)
			chkRegardCommentsAsStatements.Checked = Options.CodeStyle.RegardCommentsAsStatements;
		else
			chkRegardCommentsAsStatements.Enabled = false;

		// The flag must be cleared before the refresh below, or UpdateBracesScheme would return
		// without drawing the preview.
		loadingBraces = false;

		UpdateBracesScheme();



		// Spacing

		loadingSpacing = true;

		// Spacing handlers are wired in InitializeComponent and fire here, but loadingSpacing
		// makes UpdateSpacingScheme return early.
		chkPadParenthesisContents.Checked = Options.CodeStyle.PadParenthesisContents;
		chkPadBraceInitializers.Checked = Options.CodeStyle.PadBraceInitializers;
		chkPadBracketContents.Checked = Options.CodeStyle.PadBracketContents;
		chkUseSpacesAroundUnaryOperators.Checked = Options.CodeStyle.SpacesAroundUnaryOperators;
		chkUseSpacesAroundBinaryOperators.Checked = Options.CodeStyle.SpacesAroundBinaryOperators;
		chkUseSpaceAfterKeywordsInControlFlow.Checked = Options.CodeStyle.SpaceAfterControlFlowKeywords;
		chkSpaceAfterCommentToken.Checked = Options.CodeStyle.SpaceAfterCommentToken;

		loadingSpacing = false;

		// One refresh after all seven boxes are set, rather than one per box.
		UpdateSpacingScheme();




		// Control statements

		loadingControlStatements = true;

		// The designer leaves the break box unchecked, so checking it fires
		// chkBreakControlStatements_CheckedChanged, which enables the section, selects "lines
		// start with" and disables the indent box. The lines after this one then overwrite those
		// defaults with the saved values. When breaking is off, the whole section is greyed out
		// instead.
		if (Options.Formatting.BreakControlStatements)
		{
			chkBreakControlStatements.Checked = true;

			if (Options.Formatting.ControlLinesStartWithLogicalOps)
				optLinesStartWithLogicalOps.Checked = true;
			else
				optLinesEndWithLogicalOps.Checked = true;

			// A VB target hides these three boxes further down, so they are neither loaded here
			// nor saved in cmdOK_Click.
			if (! App.TargetIsVB)
			{
				chkControlStructuresFirstConditionOnNewLine.Checked = Options.Formatting.ControlFirstConditionOnNewLine;
				if (Options.Formatting.ControlClosingParenthesisOnNewLine)
				{
					// Checking this fires its handler, which re-enables the indent box that the
					// break handler disabled.
					chkControlStructuresClosingParenthesisOnNewLine.Checked = true;
					chkControlStructuresIndentClosingParenthesis.Checked = Options.Formatting.ControlIndentClosingParenthesis;
				}
				else
					chkControlStructuresIndentClosingParenthesis.Enabled = false;
			}

			if (Options.Formatting.ControlRequireBothConditions)
				optControlStructuresBothConditions.Checked = true;
			else
				optControlStructuresEitherCondition.Checked = true;
		}
		else
			EnableControlStatementsControls(false);

		// Loaded even when breaking is off so the disabled controls still show the stored numbers;
		// NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the designer
		// range of 2..10 conditions or 10..200 characters.
		numControlStructuresMinimumConditions.Value = Options.Formatting.ControlMinimumConditions;
		numControlStructuresMinimumLineLength.Value = Options.Formatting.ControlMinimumLineLength;

		loadingControlStatements = false;

		UpdateControlStatementsScheme();


		// Method declarations

		loadingMethodDeclarations = true;

		// Follows the same pattern as control statements: the break handler disables the indent
		// box, and checking the closing-parenthesis box re-enables it.
		if (Options.Formatting.BreakMethodDeclarations)
		{
			chkBreakMethodDeclarations.Checked = true;
			chkMethodDeclarationsFirstItemOnNewLine.Checked = Options.Formatting.MethodDeclarationsFirstItemOnNewLine;
			if (Options.Formatting.MethodDeclarationsClosingParenthesisOnNewLine)
			{
				chkMethodDeclarationsClosingParenthesisOnNewLine.Checked = true;
				chkMethodDeclarationsIndentClosingParenthesis.Checked = Options.Formatting.MethodDeclarationsIndentClosingParenthesis;
			}
			else
				chkMethodDeclarationsIndentClosingParenthesis.Enabled = false;

			if (Options.Formatting.MethodDeclarationsRequireBothConditions)
				optMethodDeclarationsBothConditions.Checked = true;
			else
				optMethodDeclarationsEitherCondition.Checked = true;
		}
		else
			EnableMethodDeclarationsControls(false);

		// Designer ranges are 2..10 parameters and 10..200 characters; a stored value outside them
		// makes the Value setter throw.
		numMethodDeclarationsMinimumItems.Value = Options.Formatting.MethodDeclarationsMinimumItems;
		numMethodDeclarationsMinimumLineLength.Value = Options.Formatting.MethodDeclarationsMinimumLineLength;

		loadingMethodDeclarations = false;

		UpdateMethodDeclarationsScheme();


		// Method calls

		loadingMethodCalls = true;

		// Follows the same load pattern as method declarations, driven by
		// chkBreakMethodCalls_CheckedChanged and
		// chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged.
		if (Options.Formatting.BreakMethodCalls)
		{
			chkBreakMethodCalls.Checked = true;
			chkMethodCallsFirstItemOnNewLine.Checked = Options.Formatting.MethodCallsFirstItemOnNewLine;
			if (Options.Formatting.MethodCallsClosingParenthesisOnNewLine)
			{
				chkMethodCallsClosingParenthesisOnNewLine.Checked = true;
				chkMethodCallsIndentClosingParenthesis.Checked = Options.Formatting.MethodCallsIndentClosingParenthesis;
			}
			else
				chkMethodCallsIndentClosingParenthesis.Enabled = false;

			if (Options.Formatting.MethodCallsRequireBothConditions)
				optMethodCallsBothConditions.Checked = true;
			else
				optMethodCallsEitherCondition.Checked = true;
		}
		else
			EnableMethodCallsControls(false);

		// Designer ranges are 2..10 arguments and 10..200 characters.
		numMethodCallsMinimumItems.Value = Options.Formatting.MethodCallsMinimumItems;
		numMethodCallsMinimumLineLength.Value = Options.Formatting.MethodCallsMinimumLineLength;

		loadingMethodCalls = false;

		UpdateMethodCallsScheme();


		// String literal concatenation

		loadingStringConcatenation = true;

		// Checking the break box fires its handler, which enables the section's controls before
		// the saved operator placement is applied.
		if (Options.Formatting.BreakStringConcatenation)
		{
			chkBreakStringLiteralConcatenation.Checked = true;
			if (Options.Formatting.ConcatenationLinesStartWithOperator)
				optLinesStartWithConcatenationOperator.Checked = true;
			else
				optLinesEndWithConcatenationOperator.Checked = true;
		}
		else
			EnableStringConcatenationControls(false);

		// Range 10..200 with a designer default of 50; it is loaded whether or not breaking is on.
		numStringConcatenationMinimumLineLength.Value = Options.Formatting.StringConcatenationMinimumLineLength;

		loadingStringConcatenation = false;

		UpdateStringConcatenationScheme();



		// Hide unneeded controls

		if (App.TargetIsVB)
		{
			int offset;
			// The three condition boxes are hidden for a VB target, and the controls below them
			// move up by their combined height less 10. At the designer sizes this is 24 + 24 + 24
			// - 10 = 62, so the minimum-conditions label moves from Top 179 to 117 and the panel
			// from 170 to 108.
			offset = chkControlStructuresFirstConditionOnNewLine.Height + chkControlStructuresClosingParenthesisOnNewLine.Height + chkControlStructuresIndentClosingParenthesis.Height - 10;

			chkControlStructuresFirstConditionOnNewLine.Visible = false;
			chkControlStructuresClosingParenthesisOnNewLine.Visible = false;
			chkControlStructuresIndentClosingParenthesis.Visible = false;

			lblControlStructuresMinimumConditions.Top -= offset;
			numControlStructuresMinimumConditions.Top -= offset;
			lblControlStructuresMinimumLineLength.Top -= offset;
			numControlStructuresMinimumLineLength.Top -= offset;
			// The scheme preview box is not moved; only the controls that sat below the hidden
			// boxes shift.
			panControlStructures.Top -= offset;
		}



		// The index is applied after the pages are removed, so the same number can select a
		// different page for another language pair.
		if (initialTabIndex > -1)
			tabMain.SelectedIndex = initialTabIndex;

	}





	/// <summary>
	/// Rebuilds the braces preview from the current control states, not from Options, so it shows
	/// unsaved edits. It is a no-op while the braces section is being loaded.
	/// </summary>
	private void UpdateBracesScheme()
	{

		if (loadingBraces)
			return;



		// Options.CodeStyle.BracesScheme returns the sample text; the order of arguments must
		// match its parameter list.
		txtBracesScheme.Text = Options.CodeStyle.BracesScheme(chkIndentBraces.Checked, optOpeningBracesOnSameLine.Checked, chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked, chkRemoveBracesForSingleStatementBlocks.Checked, chkRegardCommentsAsStatements.Checked);

	}

	/// <summary>
	/// Refreshes the spacing preview from the seven spacing boxes, skipping the refresh while they
	/// are being loaded.
	/// </summary>
	private void UpdateSpacingScheme()
	{

		if (loadingSpacing)
			return;



		txtSelectedScheme.Text = Options.CodeStyle.SpacingScheme(chkPadParenthesisContents.Checked, chkPadBraceInitializers.Checked, chkPadBracketContents.Checked, chkUseSpacesAroundUnaryOperators.Checked, chkUseSpacesAroundBinaryOperators.Checked, chkUseSpaceAfterKeywordsInControlFlow.Checked, chkSpaceAfterCommentToken.Checked);

	}





	/// <summary>
	/// Copies the braces controls into Options.CodeStyle; it is called only from cmdOK_Click.
	/// </summary>
	private void SaveBraces()
	{

		Options.CodeStyle.OpenBraceOnSameLine = optOpeningBracesOnSameLine.Checked;
		Options.CodeStyle.IndentBraces = chkIndentBraces.Checked;
		Options.CodeStyle.ElseOnClosingBraceLine = chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked;
		Options.CodeStyle.WhileOnClosingBraceLine = chkPlaceWhileOnSameLineAsClosingBrace.Checked;
		Options.CodeStyle.RemoveBracesForSingleStatements = chkRemoveBracesForSingleStatementBlocks.Checked;
		// A stored RegardCommentsAsStatements can only be true together with
		// RemoveBracesForSingleStatements; otherwise it is forced to false whatever the disabled
		// box shows.
		if (Options.CodeStyle.RemoveBracesForSingleStatements)
			Options.CodeStyle.RegardCommentsAsStatements = chkRegardCommentsAsStatements.Checked;
		else
			Options.CodeStyle.RegardCommentsAsStatements = false;

	}

	/// <summary>
	/// Writes the spacing box states straight into Options.CodeStyle, one property per box.
	/// </summary>
	private void SaveSpacing()
	{

		Options.CodeStyle.PadParenthesisContents = chkPadParenthesisContents.Checked;
		Options.CodeStyle.PadBraceInitializers = chkPadBraceInitializers.Checked;
		Options.CodeStyle.PadBracketContents = chkPadBracketContents.Checked;
		Options.CodeStyle.SpacesAroundUnaryOperators = chkUseSpacesAroundUnaryOperators.Checked;
		Options.CodeStyle.SpacesAroundBinaryOperators = chkUseSpacesAroundBinaryOperators.Checked;
		Options.CodeStyle.SpaceAfterControlFlowKeywords = chkUseSpaceAfterKeywordsInControlFlow.Checked;
		Options.CodeStyle.SpaceAfterCommentToken = chkSpaceAfterCommentToken.Checked;

	}

	/// <summary>
	/// The indent length comes from numTabSize (2..8), and the indent type comes from optTabs, so a
	/// checked optSpaces saves UseTabs as false.
	/// </summary>
	private void SaveGeneral()
	{

		Options.Formatting.IndentLength = (int) numTabSize.Value;
		Options.Formatting.UseTabs = optTabs.Checked;

	}








	/// <summary>
	/// Options is left untouched; the button's designer DialogResult is Cancel.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Writes every section back to Options in one pass; this is the only place Options.Formatting
	/// and Options.CodeStyle are changed.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{

		SaveGeneral();

		SaveBraces();
		SaveSpacing();
		// For VB and Python targets optSlashN is never loaded and stays unchecked, so OK stores
		// UnixLineEndings as false.
		Options.Formatting.UnixLineEndings = optSlashN.Checked;
		// Sections whose break box is off still save their disabled controls, so the detailed
		// settings survive until breaking is turned on again.
		Options.Formatting.BreakControlStatements = chkBreakControlStatements.Checked;
		Options.Formatting.ControlLinesStartWithLogicalOps = optLinesStartWithLogicalOps.Checked;
		// Skipped for a VB target because these boxes were neither loaded nor shown, which keeps
		// the stored values as they were.
		if (! App.TargetIsVB)
		{
			Options.Formatting.ControlFirstConditionOnNewLine = chkControlStructuresFirstConditionOnNewLine.Checked;
			Options.Formatting.ControlClosingParenthesisOnNewLine = chkControlStructuresClosingParenthesisOnNewLine.Checked;
			Options.Formatting.ControlIndentClosingParenthesis = chkControlStructuresIndentClosingParenthesis.Checked;
		}
		// NumericUpDown.Value is decimal and always whole here, so the int cast loses nothing.
		Options.Formatting.ControlMinimumConditions = (int) numControlStructuresMinimumConditions.Value;
		Options.Formatting.ControlMinimumLineLength = (int) numControlStructuresMinimumLineLength.Value;
		Options.Formatting.ControlRequireBothConditions = optControlStructuresBothConditions.Checked;
		Options.Formatting.BreakMethodDeclarations = chkBreakMethodDeclarations.Checked;
		Options.Formatting.MethodDeclarationsFirstItemOnNewLine = chkMethodDeclarationsFirstItemOnNewLine.Checked;
		Options.Formatting.MethodDeclarationsClosingParenthesisOnNewLine = chkMethodDeclarationsClosingParenthesisOnNewLine.Checked;
		Options.Formatting.MethodDeclarationsIndentClosingParenthesis = chkMethodDeclarationsIndentClosingParenthesis.Checked;
		Options.Formatting.MethodDeclarationsMinimumItems = (int) numMethodDeclarationsMinimumItems.Value;
		Options.Formatting.MethodDeclarationsMinimumLineLength = (int) numMethodDeclarationsMinimumLineLength.Value;
		Options.Formatting.MethodDeclarationsRequireBothConditions = optMethodDeclarationsBothConditions.Checked;
		Options.Formatting.BreakMethodCalls = chkBreakMethodCalls.Checked;
		Options.Formatting.MethodCallsFirstItemOnNewLine = chkMethodCallsFirstItemOnNewLine.Checked;
		Options.Formatting.MethodCallsClosingParenthesisOnNewLine = chkMethodCallsClosingParenthesisOnNewLine.Checked;
		Options.Formatting.MethodCallsIndentClosingParenthesis = chkMethodCallsIndentClosingParenthesis.Checked;
		Options.Formatting.MethodCallsMinimumItems = (int) numMethodCallsMinimumItems.Value;
		Options.Formatting.MethodCallsMinimumLineLength = (int) numMethodCallsMinimumLineLength.Value;
		Options.Formatting.MethodCallsRequireBothConditions = optMethodCallsBothConditions.Checked;
		Options.Formatting.BreakStringConcatenation = chkBreakStringLiteralConcatenation.Checked;
		Options.Formatting.ConcatenationLinesStartWithOperator = optLinesStartWithConcatenationOperator.Checked;
		Options.Formatting.StringConcatenationMinimumLineLength = (int) numStringConcatenationMinimumLineLength.Value;

		// Set before Close so that the caller of ShowDialog sees OK.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}








	/// <summary>
	/// The base call raises HelpButtonClicked for any subscribers, and e.Cancel = true then stops
	/// the default context-help cursor mode after the help topic opens.
	/// </summary>
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Help.ShowTopic("code-formatting-options");
		e.Cancel = true;
	}






	/// <summary>
	/// Rewords the indent length label to match the chosen indent type, because the same number
	/// means spaces per tab in both modes.
	/// </summary>
	private void UpdateIndentLengthLabel()
	{

		if (optTabs.Checked)
			lblIndentLength.Text = "Replace this many spaces with a tab:";
		else
			lblIndentLength.Text = "Replace a tab with this many spaces:";

	}

	/// <summary>
	/// optSpaces has no handler of its own; selecting it unchecks optTabs, which raises this event
	/// as well.
	/// </summary>
	private void optTabs_CheckedChanged(object sender, System.EventArgs e)
	{

		UpdateIndentLengthLabel();

	}





	/// <summary>
	/// Switching the pair raises CheckedChanged on both buttons, so each handler refreshes only
	/// when its own button becomes checked, giving one refresh per switch.
	/// </summary>
	private void optOpeningBracesOnSeparateLine_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOpeningBracesOnSeparateLine.Checked)
			UpdateBracesScheme();
	}

	private void optOpeningBracesOnSameLine_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOpeningBracesOnSameLine.Checked)
			UpdateBracesScheme();
	}

	private void chkIndentBraces_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}

	/// <summary>
	/// Besides refreshing the preview, this keeps the comments-as-statements box usable only while
	/// brace removal is on.
	/// </summary>
	private void chkRemoveBracesForSingleStatementBlocks_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
		chkRegardCommentsAsStatements.Enabled = chkRemoveBracesForSingleStatementBlocks.Checked;
	}

	private void chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}

	private void chkRegardCommentsAsStatements_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}





	/// <summary>
	/// This and the spacing handlers after it only refresh the preview; they are wired in
	/// InitializeComponent.
	/// </summary>
	private void chkPadParenthesisContents_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}

	private void chkPadBraceInitializers_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}

	private void chkPadBracketContents_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}

	private void chkUseSpacesAroundUnaryOperators_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}

	private void chkUseSpacesAroundBinaryOperators_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}

	private void chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}

	private void chkSpaceAfterCommentToken_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}





	/// <summary>
	/// Builds the control statements preview from the live control values, casting the two number
	/// boxes from decimal to int.
	/// </summary>
	private void UpdateControlStatementsScheme()
	{

		if (loadingControlStatements)
			return;



		txtControlHeadersScheme.Text = Options.Formatting.ControlStatementsScheme(chkBreakControlStatements.Checked, optLinesStartWithLogicalOps.Checked, chkControlStructuresFirstConditionOnNewLine.Checked, chkControlStructuresClosingParenthesisOnNewLine.Checked, chkControlStructuresIndentClosingParenthesis.Checked, (int) numControlStructuresMinimumConditions.Value, (int) numControlStructuresMinimumLineLength.Value);

	}

	/// <summary>
	/// Same preview pattern for method declarations: the break flag, the three boxes and the two
	/// limits are passed to Options.Formatting.MethodDeclarationsScheme.
	/// </summary>
	private void UpdateMethodDeclarationsScheme()
	{

		if (loadingMethodDeclarations)
			return;



		txtMethodDeclarationsScheme.Text = Options.Formatting.MethodDeclarationsScheme(chkBreakMethodDeclarations.Checked, chkMethodDeclarationsFirstItemOnNewLine.Checked, chkMethodDeclarationsClosingParenthesisOnNewLine.Checked, chkMethodDeclarationsIndentClosingParenthesis.Checked, (int) numMethodDeclarationsMinimumItems.Value, (int) numMethodDeclarationsMinimumLineLength.Value);

	}

	/// <summary>
	/// Same pattern for method calls, using the arguments-side controls.
	/// </summary>
	private void UpdateMethodCallsScheme()
	{

		if (loadingMethodCalls)
			return;



		txtMethodCallsScheme.Text = Options.Formatting.MethodCallsScheme(chkBreakMethodCalls.Checked, chkMethodCallsFirstItemOnNewLine.Checked, chkMethodCallsClosingParenthesisOnNewLine.Checked, chkMethodCallsIndentClosingParenthesis.Checked, (int) numMethodCallsMinimumItems.Value, (int) numMethodCallsMinimumLineLength.Value);

	}

	/// <summary>
	/// Only three inputs feed this preview: breaking on or off, operator at line start or end, and
	/// the minimum line length.
	/// </summary>
	private void UpdateStringConcatenationScheme()
	{

		if (loadingStringConcatenation)
			return;



		txtStringConcatenationSchema.Text = Options.Formatting.StringConcatenationScheme(chkBreakStringLiteralConcatenation.Checked, optLinesStartWithConcatenationOperator.Checked, (int) numStringConcatenationMinimumLineLength.Value);

	}





	/// <summary>
	/// Greys out or enables everything on the page except the break box itself, so the section can
	/// always be switched back on. Passing true also enables the indent box, so callers disable it
	/// again where needed.
	/// </summary>
	private void EnableControlStatementsControls(bool enable)
	{

		txtControlHeadersScheme.Enabled = enable;
		optLinesEndWithLogicalOps.Enabled = enable;
		optLinesStartWithLogicalOps.Enabled = enable;
		chkControlStructuresFirstConditionOnNewLine.Enabled = enable;
		chkControlStructuresClosingParenthesisOnNewLine.Enabled = enable;
		chkControlStructuresIndentClosingParenthesis.Enabled = enable;
		lblControlStructuresMinimumConditions.Enabled = enable;
		numControlStructuresMinimumConditions.Enabled = enable;
		lblControlStructuresMinimumLineLength.Enabled = enable;
		numControlStructuresMinimumLineLength.Enabled = enable;
		optControlStructuresBothConditions.Enabled = enable;
		optControlStructuresEitherCondition.Enabled = enable;

	}

	private void EnableMethodDeclarationsControls(bool enable)
	{

		txtMethodDeclarationsScheme.Enabled = enable;
		chkMethodDeclarationsFirstItemOnNewLine.Enabled = enable;
		chkMethodDeclarationsClosingParenthesisOnNewLine.Enabled = enable;
		chkMethodDeclarationsIndentClosingParenthesis.Enabled = enable;
		lblMethodDeclarationsMinimumItems.Enabled = enable;
		numMethodDeclarationsMinimumItems.Enabled = enable;
		lblMethodDeclarationsMinimumLineLength.Enabled = enable;
		numMethodDeclarationsMinimumLineLength.Enabled = enable;
		optMethodDeclarationsBothConditions.Enabled = enable;
		optMethodDeclarationsEitherCondition.Enabled = enable;

	}

	private void EnableMethodCallsControls(bool enable)
	{

		txtMethodCallsScheme.Enabled = enable;
		chkMethodCallsFirstItemOnNewLine.Enabled = enable;
		chkMethodCallsClosingParenthesisOnNewLine.Enabled = enable;
		chkMethodCallsIndentClosingParenthesis.Enabled = enable;
		lblMethodCallsMinimumItems.Enabled = enable;
		numMethodCallsMinimumItems.Enabled = enable;
		lblMethodCallsMinimumLineLength.Enabled = enable;
		numMethodCallsMinimumLineLength.Enabled = enable;
		optMethodCallsBothConditions.Enabled = enable;
		optMethodCallsEitherCondition.Enabled = enable;

	}

	private void EnableStringConcatenationControls(bool enable)
	{

		txtStringConcatenationSchema.Enabled = enable;
		optLinesStartWithConcatenationOperator.Enabled = enable;
		optLinesEndWithConcatenationOperator.Enabled = enable;
		lblStringConcatenationMinimumLineLength.Enabled = enable;
		numStringConcatenationMinimumLineLength.Enabled = enable;

	}





	/// <summary>
	/// The enable step runs first and its result is then adjusted. Turning breaking on resets the
	/// operator placement to line starts and disables the indent box until the closing-parenthesis
	/// box is changed.
	/// </summary>
	private void chkBreakControlStatements_CheckedChanged(object sender, System.EventArgs e)
	{

		EnableControlStatementsControls(chkBreakControlStatements.Checked);

		if (chkBreakControlStatements.Checked)
		{
			// Checking this radio button raises its own handler, which refreshes the preview; the
			// call at the end refreshes it again with the same inputs.
			optLinesStartWithLogicalOps.Checked = true;
			chkControlStructuresIndentClosingParenthesis.Enabled = false;
		}

		UpdateControlStatementsScheme();

	}

	private void chkControlStructuresFirstConditionOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateControlStatementsScheme();
	}

	private void chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		// Indenting the closing parenthesis only applies when the parenthesis goes on its own
		// line, so the indent box follows this box's state.
		chkControlStructuresIndentClosingParenthesis.Enabled = chkControlStructuresClosingParenthesisOnNewLine.Checked;
		UpdateControlStatementsScheme();
	}

	/// <summary>
	/// optLinesEndWithLogicalOps has no handler; switching to it unchecks this button and raises
	/// this event instead.
	/// </summary>
	private void optLinesStartWithLogicalOps_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateControlStatementsScheme();
	}

	private void chkControlStructuresIndentClosingParenthesis_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateControlStatementsScheme();
	}

	private void numControlStructuresMinimumConditions_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateControlStatementsScheme();
	}

	private void numControlStructuresMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateControlStatementsScheme();
	}





	/// <summary>
	/// When breaking is turned on, the indent box is disabled after the enable step, whatever state
	/// the closing-parenthesis box is in.
	/// </summary>
	private void chkBreakMethodDeclarations_CheckedChanged(object sender, System.EventArgs e)
	{

		EnableMethodDeclarationsControls(chkBreakMethodDeclarations.Checked);

		if (chkBreakMethodDeclarations.Checked)
			chkMethodDeclarationsIndentClosingParenthesis.Enabled = false;

		UpdateMethodDeclarationsScheme();

	}

	private void chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateMethodDeclarationsScheme();
	}

	/// <summary>
	/// Keeps the indent box in step with the closing-parenthesis box, as on the control statements
	/// page.
	/// </summary>
	private void chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		chkMethodDeclarationsIndentClosingParenthesis.Enabled = chkMethodDeclarationsClosingParenthesisOnNewLine.Checked;
		UpdateMethodDeclarationsScheme();
	}

	private void chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateMethodDeclarationsScheme();
	}

	private void numMethodDeclarationsMinimumItems_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateMethodDeclarationsScheme();
	}

	private void numMethodDeclarationsMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateMethodDeclarationsScheme();
	}





	/// <summary>
	/// Same as the method declarations case, with the indent box disabled again after enabling the
	/// page.
	/// </summary>
	private void chkBreakMethodCalls_CheckedChanged(object sender, System.EventArgs e)
	{

		EnableMethodCallsControls(chkBreakMethodCalls.Checked);

		if (chkBreakMethodCalls.Checked)
			chkMethodCallsIndentClosingParenthesis.Enabled = false;

		UpdateMethodCallsScheme();

	}

	private void chkMethodCallsFirstItemOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateMethodCallsScheme();
	}

	/// <summary>
	/// Ties the indent box for method calls to the closing-parenthesis box.
	/// </summary>
	private void chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged(object sender, System.EventArgs e)
	{
		chkMethodCallsIndentClosingParenthesis.Enabled = chkMethodCallsClosingParenthesisOnNewLine.Checked;
		UpdateMethodCallsScheme();
	}

	private void chkMethodCallsIndentClosingParenthesis_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateMethodCallsScheme();
	}

	private void numMethodCallsMinimumItems_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateMethodCallsScheme();
	}

	private void numMethodCallsMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateMethodCallsScheme();
	}





	/// <summary>
	/// Unlike the other sections, this page has no dependent indent box, so enabling needs no
	/// further adjustment.
	/// </summary>
	private void chkBreakStringLiteralConcatenation_CheckedChanged(object sender, System.EventArgs e)
	{

		EnableStringConcatenationControls(chkBreakStringLiteralConcatenation.Checked);
		UpdateStringConcatenationScheme();

	}

	/// <summary>
	/// Both radio buttons have handlers, so one switch refreshes the preview twice with the same
	/// result.
	/// </summary>
	private void optLinesStartWithConcatenationOperator_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateStringConcatenationScheme();
	}

	private void optLinesEndWithConcatenationOperator_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateStringConcatenationScheme();
	}

	private void numStringConcatenationMinimumLineLength_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateStringConcatenationScheme();
	}

	/// <summary>
	/// The null check is needed because components stays null unless a container is assigned;
	/// base.Dispose disposes the form and its child controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}














	/// <summary>
	/// Designer-built layout that creates every control, holds layout with SuspendLayout and
	/// BeginInit while setting properties, then resumes it. It wires most CheckedChanged and
	/// ValueChanged handlers (not the braces ones, which the constructor adds), and sets the
	/// designer defaults the constructor relies on, such as optTabs, optSlashRSlashN and the "lines
	/// start with" buttons being checked, and the number box ranges.
	/// </summary>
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
		this.tabVBTargetArrays = new System.Windows.Forms.TabPage();
		this.chkImplicitArrayCreation = new System.Windows.Forms.CheckBox();
		this.label4 = new System.Windows.Forms.Label();
		this.optArraySpecAfterIdentifierName = new System.Windows.Forms.RadioButton();
		this.optArraySpecAfterTypeName = new System.Windows.Forms.RadioButton();
		this.tabVBTargetNullables = new System.Windows.Forms.TabPage();
		this.optNullableTypeLongSyntax = new System.Windows.Forms.RadioButton();
		this.optNullableTokenAfterIdentifierName = new System.Windows.Forms.RadioButton();
		this.optNullableTokenAfterTypeName = new System.Windows.Forms.RadioButton();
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
		this.tabVBTargetOther = new System.Windows.Forms.TabPage();
		this.chkOmitByVal = new System.Windows.Forms.CheckBox();
		this.chkUseGenerousLineSpacing = new System.Windows.Forms.CheckBox();
		this.chkOmitParenthesesOnPropertyDeclarations = new System.Windows.Forms.CheckBox();
		this.chkUseAsNew = new System.Windows.Forms.CheckBox();
		this.chkUseImplicitLineContinuations = new System.Windows.Forms.CheckBox();
		this.chkUseSingleLineIfStatements = new System.Windows.Forms.CheckBox();
		this.chkOmitParenthesesOnDefaultConstructorCalls = new System.Windows.Forms.CheckBox();
		this.chkIncludeNextTags = new System.Windows.Forms.CheckBox();
		this.tabMain.SuspendLayout();
		this.tabBraces.SuspendLayout();
		this.tabIndentation.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numTabSize)).BeginInit();
		this.tabSpacing.SuspendLayout();
		this.tabLineEndings.SuspendLayout();
		this.tabPointers.SuspendLayout();
		this.tabVBTargetArrays.SuspendLayout();
		this.tabVBTargetNullables.SuspendLayout();
		this.tabControlStatements.SuspendLayout();
		this.panControlStructures.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numControlStructuresMinimumLineLength)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.numControlStructuresMinimumConditions)).BeginInit();
		this.tabMethodDeclarations.SuspendLayout();
		this.panMethodDeclarations.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numMethodDeclarationsMinimumLineLength)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.numMethodDeclarationsMinimumItems)).BeginInit();
		this.tabMethodCalls.SuspendLayout();
		this.panMethodCalls.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numMethodCallsMinimumLineLength)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.numMethodCallsMinimumItems)).BeginInit();
		this.tabStringLiteralConcatenation.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numStringConcatenationMinimumLineLength)).BeginInit();
		this.tabLINQ.SuspendLayout();
		this.tabVBTargetOther.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(621, 297);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 8;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += cmdCancel_Click;
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new System.Drawing.Point(526, 297);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 7;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += cmdOK_Click;
		//
		// tabMain
		// 
		this.tabMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabMain.Controls.Add(this.tabBraces);
		this.tabMain.Controls.Add(this.tabIndentation);
		this.tabMain.Controls.Add(this.tabSpacing);
		this.tabMain.Controls.Add(this.tabLineEndings);
		this.tabMain.Controls.Add(this.tabPointers);
		this.tabMain.Controls.Add(this.tabVBTargetArrays);
		this.tabMain.Controls.Add(this.tabVBTargetNullables);
		this.tabMain.Controls.Add(this.tabControlStatements);
		this.tabMain.Controls.Add(this.tabMethodDeclarations);
		this.tabMain.Controls.Add(this.tabMethodCalls);
		this.tabMain.Controls.Add(this.tabStringLiteralConcatenation);
		this.tabMain.Controls.Add(this.tabLINQ);
		this.tabMain.Controls.Add(this.tabVBTargetOther);
		this.tabMain.Location = new System.Drawing.Point(12, 12);
		this.tabMain.Name = "tabMain";
		this.tabMain.SelectedIndex = 0;
		this.tabMain.Size = new System.Drawing.Size(703, 278);
		this.tabMain.TabIndex = 9;
		//
		// tabBraces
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
		this.tabBraces.Location = new System.Drawing.Point(4, 28);
		this.tabBraces.Name = "tabBraces";
		this.tabBraces.Padding = new System.Windows.Forms.Padding(3);
		this.tabBraces.Size = new System.Drawing.Size(695, 246);
		this.tabBraces.TabIndex = 0;
		this.tabBraces.Text = "Braces";
		//
		// chkRegardCommentsAsStatements
		// 
		this.chkRegardCommentsAsStatements.Location = new System.Drawing.Point(42, 204);
		this.chkRegardCommentsAsStatements.Name = "chkRegardCommentsAsStatements";
		this.chkRegardCommentsAsStatements.Size = new System.Drawing.Size(413, 24);
		this.chkRegardCommentsAsStatements.TabIndex = 15;
		this.chkRegardCommentsAsStatements.Text = "Regard a comment as a statement";
		this.chkRegardCommentsAsStatements.UseVisualStyleBackColor = true;
		// 
		// chkPlaceWhileOnSameLineAsClosingBrace
		// 
		this.chkPlaceWhileOnSameLineAsClosingBrace.Location = new System.Drawing.Point(12, 154);
		this.chkPlaceWhileOnSameLineAsClosingBrace.Name = "chkPlaceWhileOnSameLineAsClosingBrace";
		this.chkPlaceWhileOnSameLineAsClosingBrace.Size = new System.Drawing.Size(548, 24);
		this.chkPlaceWhileOnSameLineAsClosingBrace.TabIndex = 13;
		this.chkPlaceWhileOnSameLineAsClosingBrace.Text = "Place 'while' on the closing brace line of do-while blocks";
		this.chkPlaceWhileOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
		// 
		// chkPlaceElseAndCatchOnSameLineAsClosingBrace
		// 
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Location = new System.Drawing.Point(12, 129);
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Name = "chkPlaceElseAndCatchOnSameLineAsClosingBrace";
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Size = new System.Drawing.Size(538, 24);
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.TabIndex = 12;
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Text = "Place else/catch/finally on the prior closing brace line";
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
		// 
		// chkRemoveBracesForSingleStatementBlocks
		// 
		this.chkRemoveBracesForSingleStatementBlocks.Location = new System.Drawing.Point(12, 179);
		this.chkRemoveBracesForSingleStatementBlocks.Name = "chkRemoveBracesForSingleStatementBlocks";
		this.chkRemoveBracesForSingleStatementBlocks.Size = new System.Drawing.Size(443, 24);
		this.chkRemoveBracesForSingleStatementBlocks.TabIndex = 14;
		this.chkRemoveBracesForSingleStatementBlocks.Text = "Remove braces for single statement blocks";
		this.chkRemoveBracesForSingleStatementBlocks.UseVisualStyleBackColor = true;
		// 
		// txtBracesScheme
		// 
		this.txtBracesScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtBracesScheme.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.txtBracesScheme.Location = new System.Drawing.Point(493, 12);
		this.txtBracesScheme.Multiline = true;
		this.txtBracesScheme.Name = "txtBracesScheme";
		this.txtBracesScheme.ReadOnly = true;
		this.txtBracesScheme.Size = new System.Drawing.Size(190, 111);
		this.txtBracesScheme.TabIndex = 16;
		// 
		// chkIndentBraces
		// 
		this.chkIndentBraces.Location = new System.Drawing.Point(12, 104);
		this.chkIndentBraces.Name = "chkIndentBraces";
		this.chkIndentBraces.Size = new System.Drawing.Size(223, 24);
		this.chkIndentBraces.TabIndex = 11;
		this.chkIndentBraces.Text = "Indent braces";
		this.chkIndentBraces.UseVisualStyleBackColor = true;
		// 
		// optOpeningBracesOnSeparateLine
		// 
		this.optOpeningBracesOnSeparateLine.Location = new System.Drawing.Point(12, 12);
		this.optOpeningBracesOnSeparateLine.Name = "optOpeningBracesOnSeparateLine";
		this.optOpeningBracesOnSeparateLine.Size = new System.Drawing.Size(285, 24);
		this.optOpeningBracesOnSeparateLine.TabIndex = 9;
		this.optOpeningBracesOnSeparateLine.Text = "Open brace on next line";
		this.optOpeningBracesOnSeparateLine.UseVisualStyleBackColor = true;
		// 
		// optOpeningBracesOnSameLine
		// 
		this.optOpeningBracesOnSameLine.Location = new System.Drawing.Point(12, 37);
		this.optOpeningBracesOnSameLine.Name = "optOpeningBracesOnSameLine";
		this.optOpeningBracesOnSameLine.Size = new System.Drawing.Size(307, 24);
		this.optOpeningBracesOnSameLine.TabIndex = 10;
		this.optOpeningBracesOnSameLine.Text = "Open brace on same line";
		this.optOpeningBracesOnSameLine.UseVisualStyleBackColor = true;
		//
		// tabIndentation
		// 
		this.tabIndentation.BackColor = System.Drawing.SystemColors.Window;
		this.tabIndentation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabIndentation.Controls.Add(this.lblIndentType);
		this.tabIndentation.Controls.Add(this.optSpaces);
		this.tabIndentation.Controls.Add(this.optTabs);
		this.tabIndentation.Controls.Add(this.lblIndentLength);
		this.tabIndentation.Controls.Add(this.numTabSize);
		this.tabIndentation.Location = new System.Drawing.Point(4, 28);
		this.tabIndentation.Name = "tabIndentation";
		this.tabIndentation.Padding = new System.Windows.Forms.Padding(3);
		this.tabIndentation.Size = new System.Drawing.Size(695, 246);
		this.tabIndentation.TabIndex = 1;
		this.tabIndentation.Text = "Indentation";
		// 
		// lblIndentType
		// 
		this.lblIndentType.Location = new System.Drawing.Point(12, 12);
		this.lblIndentType.Name = "lblIndentType";
		this.lblIndentType.Size = new System.Drawing.Size(291, 20);
		this.lblIndentType.TabIndex = 5;
		this.lblIndentType.Text = "Preferred type of indentation:";
		// 
		// optSpaces
		// 
		this.optSpaces.Location = new System.Drawing.Point(412, 10);
		this.optSpaces.Name = "optSpaces";
		this.optSpaces.Size = new System.Drawing.Size(110, 24);
		this.optSpaces.TabIndex = 7;
		this.optSpaces.Text = "Spaces";
		this.optSpaces.UseVisualStyleBackColor = true;
		// 
		// optTabs
		// 
		this.optTabs.Checked = true;
		this.optTabs.Location = new System.Drawing.Point(319, 10);
		this.optTabs.Name = "optTabs";
		this.optTabs.Size = new System.Drawing.Size(87, 24);
		this.optTabs.TabIndex = 6;
		this.optTabs.TabStop = true;
		this.optTabs.Text = "Tabs";
		this.optTabs.UseVisualStyleBackColor = true;
		this.optTabs.CheckedChanged += optTabs_CheckedChanged;
		// 
		// lblIndentLength
		// 
		this.lblIndentLength.Location = new System.Drawing.Point(12, 46);
		this.lblIndentLength.Name = "lblIndentLength";
		this.lblIndentLength.Size = new System.Drawing.Size(301, 20);
		this.lblIndentLength.TabIndex = 8;
		this.lblIndentLength.Text = "<set at runtime>";
		// 
		// numTabSize
		// 
		this.numTabSize.Location = new System.Drawing.Point(319, 43);
		this.numTabSize.Maximum = new decimal(new int[] {8, 0, 0, 0});
		this.numTabSize.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numTabSize.Name = "numTabSize";
		this.numTabSize.Size = new System.Drawing.Size(44, 22);
		this.numTabSize.TabIndex = 9;
		this.numTabSize.Value = new decimal(new int[] {4, 0, 0, 0});
		//
		// tabSpacing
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
		this.tabSpacing.Location = new System.Drawing.Point(4, 28);
		this.tabSpacing.Name = "tabSpacing";
		this.tabSpacing.Size = new System.Drawing.Size(695, 246);
		this.tabSpacing.TabIndex = 2;
		this.tabSpacing.Text = "Spacing";
		// 
		// chkSpaceAfterCommentToken
		// 
		this.chkSpaceAfterCommentToken.Location = new System.Drawing.Point(12, 162);
		this.chkSpaceAfterCommentToken.Name = "chkSpaceAfterCommentToken";
		this.chkSpaceAfterCommentToken.Size = new System.Drawing.Size(354, 24);
		this.chkSpaceAfterCommentToken.TabIndex = 13;
		this.chkSpaceAfterCommentToken.Text = "Add space after comment token";
		this.chkSpaceAfterCommentToken.UseVisualStyleBackColor = true;
		this.chkSpaceAfterCommentToken.CheckedChanged += chkSpaceAfterCommentToken_CheckedChanged;
		// 
		// txtSelectedScheme
		// 
		this.txtSelectedScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtSelectedScheme.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.txtSelectedScheme.Location = new System.Drawing.Point(372, 12);
		this.txtSelectedScheme.Multiline = true;
		this.txtSelectedScheme.Name = "txtSelectedScheme";
		this.txtSelectedScheme.ReadOnly = true;
		this.txtSelectedScheme.Size = new System.Drawing.Size(311, 124);
		this.txtSelectedScheme.TabIndex = 15;
		// 
		// chkUseSpacesAroundUnaryOperators
		// 
		this.chkUseSpacesAroundUnaryOperators.Location = new System.Drawing.Point(12, 87);
		this.chkUseSpacesAroundUnaryOperators.Name = "chkUseSpacesAroundUnaryOperators";
		this.chkUseSpacesAroundUnaryOperators.Size = new System.Drawing.Size(354, 24);
		this.chkUseSpacesAroundUnaryOperators.TabIndex = 10;
		this.chkUseSpacesAroundUnaryOperators.Text = "Use spaces around unary operators";
		this.chkUseSpacesAroundUnaryOperators.UseVisualStyleBackColor = true;
		this.chkUseSpacesAroundUnaryOperators.CheckedChanged += chkUseSpacesAroundUnaryOperators_CheckedChanged;
		// 
		// chkUseSpacesAroundBinaryOperators
		// 
		this.chkUseSpacesAroundBinaryOperators.Location = new System.Drawing.Point(12, 112);
		this.chkUseSpacesAroundBinaryOperators.Name = "chkUseSpacesAroundBinaryOperators";
		this.chkUseSpacesAroundBinaryOperators.Size = new System.Drawing.Size(354, 24);
		this.chkUseSpacesAroundBinaryOperators.TabIndex = 11;
		this.chkUseSpacesAroundBinaryOperators.Text = "Use spaces around binary operators";
		this.chkUseSpacesAroundBinaryOperators.UseVisualStyleBackColor = true;
		this.chkUseSpacesAroundBinaryOperators.CheckedChanged += chkUseSpacesAroundBinaryOperators_CheckedChanged;
		// 
		// chkUseSpaceAfterKeywordsInControlFlow
		// 
		this.chkUseSpaceAfterKeywordsInControlFlow.Location = new System.Drawing.Point(12, 137);
		this.chkUseSpaceAfterKeywordsInControlFlow.Name = "chkUseSpaceAfterKeywordsInControlFlow";
		this.chkUseSpaceAfterKeywordsInControlFlow.Size = new System.Drawing.Size(354, 24);
		this.chkUseSpaceAfterKeywordsInControlFlow.TabIndex = 12;
		this.chkUseSpaceAfterKeywordsInControlFlow.Text = "Use space after control flow keywords";
		this.chkUseSpaceAfterKeywordsInControlFlow.UseVisualStyleBackColor = true;
		this.chkUseSpaceAfterKeywordsInControlFlow.CheckedChanged += chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged;
		// 
		// chkPadBraceInitializers
		// 
		this.chkPadBraceInitializers.Location = new System.Drawing.Point(12, 37);
		this.chkPadBraceInitializers.Name = "chkPadBraceInitializers";
		this.chkPadBraceInitializers.Size = new System.Drawing.Size(354, 24);
		this.chkPadBraceInitializers.TabIndex = 8;
		this.chkPadBraceInitializers.Text = "Pad brace initializers with spaces";
		this.chkPadBraceInitializers.UseVisualStyleBackColor = true;
		this.chkPadBraceInitializers.CheckedChanged += chkPadBraceInitializers_CheckedChanged;
		// 
		// chkPadBracketContents
		// 
		this.chkPadBracketContents.Location = new System.Drawing.Point(12, 62);
		this.chkPadBracketContents.Name = "chkPadBracketContents";
		this.chkPadBracketContents.Size = new System.Drawing.Size(354, 24);
		this.chkPadBracketContents.TabIndex = 9;
		this.chkPadBracketContents.Text = "Pad bracket contents with spaces";
		this.chkPadBracketContents.UseVisualStyleBackColor = true;
		this.chkPadBracketContents.CheckedChanged += chkPadBracketContents_CheckedChanged;
		// 
		// chkPadParenthesisContents
		// 
		this.chkPadParenthesisContents.Location = new System.Drawing.Point(12, 12);
		this.chkPadParenthesisContents.Name = "chkPadParenthesisContents";
		this.chkPadParenthesisContents.Size = new System.Drawing.Size(354, 24);
		this.chkPadParenthesisContents.TabIndex = 7;
		this.chkPadParenthesisContents.Text = "Pad parenthesis contents with spaces";
		this.chkPadParenthesisContents.UseVisualStyleBackColor = true;
		this.chkPadParenthesisContents.CheckedChanged += chkPadParenthesisContents_CheckedChanged;
		//
		// tabLineEndings
		// 
		this.tabLineEndings.BackColor = System.Drawing.SystemColors.Window;
		this.tabLineEndings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabLineEndings.Controls.Add(this.label6);
		this.tabLineEndings.Controls.Add(this.optSlashN);
		this.tabLineEndings.Controls.Add(this.optSlashRSlashN);
		this.tabLineEndings.Location = new System.Drawing.Point(4, 28);
		this.tabLineEndings.Name = "tabLineEndings";
		this.tabLineEndings.Size = new System.Drawing.Size(695, 246);
		this.tabLineEndings.TabIndex = 4;
		this.tabLineEndings.Text = "Line Endings";
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(12, 12);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(251, 20);
		this.label6.TabIndex = 0;
		this.label6.Text = "Output lines separated by:";
		// 
		// optSlashN
		// 
		this.optSlashN.Location = new System.Drawing.Point(364, 10);
		this.optSlashN.Name = "optSlashN";
		this.optSlashN.Size = new System.Drawing.Size(73, 24);
		this.optSlashN.TabIndex = 2;
		this.optSlashN.Text = "\\n";
		this.optSlashN.UseVisualStyleBackColor = true;
		// 
		// optSlashRSlashN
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
		// tabPointers
		// 
		this.tabPointers.BackColor = System.Drawing.SystemColors.Window;
		this.tabPointers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabPointers.Controls.Add(this.label3);
		this.tabPointers.Controls.Add(this.optPointerCharsBeforeName);
		this.tabPointers.Controls.Add(this.optPointerCharsAfterType);
		this.tabPointers.Location = new System.Drawing.Point(4, 28);
		this.tabPointers.Name = "tabPointers";
		this.tabPointers.Size = new System.Drawing.Size(695, 246);
		this.tabPointers.TabIndex = 5;
		this.tabPointers.Text = "Pointers";
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(12, 12);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(318, 20);
		this.label3.TabIndex = 3;
		this.label3.Text = "Placement of pointer symbol:";
		// 
		// optPointerCharsBeforeName
		// 
		this.optPointerCharsBeforeName.Location = new System.Drawing.Point(42, 42);
		this.optPointerCharsBeforeName.Name = "optPointerCharsBeforeName";
		this.optPointerCharsBeforeName.Size = new System.Drawing.Size(434, 24);
		this.optPointerCharsBeforeName.TabIndex = 4;
		this.optPointerCharsBeforeName.Text = "Immediately before name (e.g., Foo *myFoo)";
		this.optPointerCharsBeforeName.UseVisualStyleBackColor = true;
		// 
		// optPointerCharsAfterType
		// 
		this.optPointerCharsAfterType.Location = new System.Drawing.Point(42, 67);
		this.optPointerCharsAfterType.Name = "optPointerCharsAfterType";
		this.optPointerCharsAfterType.Size = new System.Drawing.Size(434, 24);
		this.optPointerCharsAfterType.TabIndex = 5;
		this.optPointerCharsAfterType.Text = "Immediately after type (e.g., Foo* myFoo)";
		this.optPointerCharsAfterType.UseVisualStyleBackColor = true;
		//
		// tabVBTargetArrays
		// 
		this.tabVBTargetArrays.BackColor = System.Drawing.SystemColors.Window;
		this.tabVBTargetArrays.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabVBTargetArrays.Controls.Add(this.chkImplicitArrayCreation);
		this.tabVBTargetArrays.Controls.Add(this.label4);
		this.tabVBTargetArrays.Controls.Add(this.optArraySpecAfterIdentifierName);
		this.tabVBTargetArrays.Controls.Add(this.optArraySpecAfterTypeName);
		this.tabVBTargetArrays.Location = new System.Drawing.Point(4, 28);
		this.tabVBTargetArrays.Name = "tabVBTargetArrays";
		this.tabVBTargetArrays.Size = new System.Drawing.Size(695, 246);
		this.tabVBTargetArrays.TabIndex = 6;
		this.tabVBTargetArrays.Text = "Arrays";
		// 
		// chkImplicitArrayCreation
		// 
		this.chkImplicitArrayCreation.Location = new System.Drawing.Point(12, 107);
		this.chkImplicitArrayCreation.Name = "chkImplicitArrayCreation";
		this.chkImplicitArrayCreation.Size = new System.Drawing.Size(585, 24);
		this.chkImplicitArrayCreation.TabIndex = 13;
		this.chkImplicitArrayCreation.Text = "Use short array syntax in declarations (e.g., Dim i(5) As Foo)";
		this.chkImplicitArrayCreation.UseVisualStyleBackColor = true;
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(12, 12);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(338, 20);
		this.label4.TabIndex = 10;
		this.label4.Text = "Placement of array specifiers:";
		// 
		// optArraySpecAfterIdentifierName
		// 
		this.optArraySpecAfterIdentifierName.Location = new System.Drawing.Point(42, 42);
		this.optArraySpecAfterIdentifierName.Name = "optArraySpecAfterIdentifierName";
		this.optArraySpecAfterIdentifierName.Size = new System.Drawing.Size(447, 24);
		this.optArraySpecAfterIdentifierName.TabIndex = 11;
		this.optArraySpecAfterIdentifierName.Text = "After identifier name (e.g., Dim x() As Integer)";
		this.optArraySpecAfterIdentifierName.UseVisualStyleBackColor = true;
		// 
		// optArraySpecAfterTypeName
		// 
		this.optArraySpecAfterTypeName.Location = new System.Drawing.Point(42, 67);
		this.optArraySpecAfterTypeName.Name = "optArraySpecAfterTypeName";
		this.optArraySpecAfterTypeName.Size = new System.Drawing.Size(431, 24);
		this.optArraySpecAfterTypeName.TabIndex = 12;
		this.optArraySpecAfterTypeName.Text = "After type name (e.g., Dim x As Integer())";
		this.optArraySpecAfterTypeName.UseVisualStyleBackColor = true;
		//
		// tabVBTargetNullables
		// 
		this.tabVBTargetNullables.BackColor = System.Drawing.SystemColors.Window;
		this.tabVBTargetNullables.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabVBTargetNullables.Controls.Add(this.optNullableTypeLongSyntax);
		this.tabVBTargetNullables.Controls.Add(this.optNullableTokenAfterIdentifierName);
		this.tabVBTargetNullables.Controls.Add(this.optNullableTokenAfterTypeName);
		this.tabVBTargetNullables.Location = new System.Drawing.Point(4, 28);
		this.tabVBTargetNullables.Name = "tabVBTargetNullables";
		this.tabVBTargetNullables.Size = new System.Drawing.Size(695, 246);
		this.tabVBTargetNullables.TabIndex = 7;
		this.tabVBTargetNullables.Text = "Nullable Syntax";
		// 
		// optNullableTypeLongSyntax
		// 
		this.optNullableTypeLongSyntax.Location = new System.Drawing.Point(12, 62);
		this.optNullableTypeLongSyntax.Name = "optNullableTypeLongSyntax";
		this.optNullableTypeLongSyntax.Size = new System.Drawing.Size(455, 24);
		this.optNullableTypeLongSyntax.TabIndex = 8;
		this.optNullableTypeLongSyntax.Text = "Long form (e.g., Dim x As Nullable(Of Integer))";
		this.optNullableTypeLongSyntax.UseVisualStyleBackColor = true;
		// 
		// optNullableTokenAfterIdentifierName
		// 
		this.optNullableTokenAfterIdentifierName.Location = new System.Drawing.Point(12, 12);
		this.optNullableTokenAfterIdentifierName.Name = "optNullableTokenAfterIdentifierName";
		this.optNullableTokenAfterIdentifierName.Size = new System.Drawing.Size(490, 24);
		this.optNullableTokenAfterIdentifierName.TabIndex = 6;
		this.optNullableTokenAfterIdentifierName.Text = "Token after identifier name (e.g., Dim x? As Integer)";
		this.optNullableTokenAfterIdentifierName.UseVisualStyleBackColor = true;
		// 
		// optNullableTokenAfterTypeName
		// 
		this.optNullableTokenAfterTypeName.Location = new System.Drawing.Point(12, 37);
		this.optNullableTokenAfterTypeName.Name = "optNullableTokenAfterTypeName";
		this.optNullableTokenAfterTypeName.Size = new System.Drawing.Size(455, 24);
		this.optNullableTokenAfterTypeName.TabIndex = 7;
		this.optNullableTokenAfterTypeName.Text = "Token after type name (e.g., Dim x As Integer?)";
		this.optNullableTokenAfterTypeName.UseVisualStyleBackColor = true;
		//
		// tabControlStatements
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
		this.tabControlStatements.Location = new System.Drawing.Point(4, 28);
		this.tabControlStatements.Name = "tabControlStatements";
		this.tabControlStatements.Size = new System.Drawing.Size(695, 246);
		this.tabControlStatements.TabIndex = 9;
		this.tabControlStatements.Text = "Control Statements";
		// 
		// panControlStructures
		// 
		this.panControlStructures.Controls.Add(this.optControlStructuresEitherCondition);
		this.panControlStructures.Controls.Add(this.optControlStructuresBothConditions);
		this.panControlStructures.Location = new System.Drawing.Point(411, 170);
		this.panControlStructures.Name = "panControlStructures";
		this.panControlStructures.Size = new System.Drawing.Size(255, 64);
		this.panControlStructures.TabIndex = 59;
		// 
		// optControlStructuresEitherCondition
		// 
		this.optControlStructuresEitherCondition.Location = new System.Drawing.Point(12, 34);
		this.optControlStructuresEitherCondition.Name = "optControlStructuresEitherCondition";
		this.optControlStructuresEitherCondition.Size = new System.Drawing.Size(240, 24);
		this.optControlStructuresEitherCondition.TabIndex = 1;
		this.optControlStructuresEitherCondition.Text = "Require either condition";
		this.optControlStructuresEitherCondition.UseVisualStyleBackColor = true;
		// 
		// optControlStructuresBothConditions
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
		// lblControlStructuresMinimumLineLength
		// 
		this.lblControlStructuresMinimumLineLength.Location = new System.Drawing.Point(38, 209);
		this.lblControlStructuresMinimumLineLength.Name = "lblControlStructuresMinimumLineLength";
		this.lblControlStructuresMinimumLineLength.Size = new System.Drawing.Size(318, 20);
		this.lblControlStructuresMinimumLineLength.TabIndex = 56;
		this.lblControlStructuresMinimumLineLength.Text = "Minimum line length in characters:";
		// 
		// numControlStructuresMinimumLineLength
		// 
		this.numControlStructuresMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.Location = new System.Drawing.Point(360, 206);
		this.numControlStructuresMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.Name = "numControlStructuresMinimumLineLength";
		this.numControlStructuresMinimumLineLength.Size = new System.Drawing.Size(44, 22);
		this.numControlStructuresMinimumLineLength.TabIndex = 57;
		this.numControlStructuresMinimumLineLength.Value = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumLineLength.ValueChanged += numControlStructuresMinimumLineLength_ValueChanged;
		// 
		// chkControlStructuresFirstConditionOnNewLine
		// 
		this.chkControlStructuresFirstConditionOnNewLine.Location = new System.Drawing.Point(42, 98);
		this.chkControlStructuresFirstConditionOnNewLine.Name = "chkControlStructuresFirstConditionOnNewLine";
		this.chkControlStructuresFirstConditionOnNewLine.Size = new System.Drawing.Size(314, 24);
		this.chkControlStructuresFirstConditionOnNewLine.TabIndex = 51;
		this.chkControlStructuresFirstConditionOnNewLine.Text = "First condition on new line";
		this.chkControlStructuresFirstConditionOnNewLine.UseVisualStyleBackColor = true;
		this.chkControlStructuresFirstConditionOnNewLine.CheckedChanged += chkControlStructuresFirstConditionOnNewLine_CheckedChanged;
		// 
		// txtControlHeadersScheme
		// 
		this.txtControlHeadersScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtControlHeadersScheme.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.txtControlHeadersScheme.Location = new System.Drawing.Point(409, 12);
		this.txtControlHeadersScheme.Multiline = true;
		this.txtControlHeadersScheme.Name = "txtControlHeadersScheme";
		this.txtControlHeadersScheme.ReadOnly = true;
		this.txtControlHeadersScheme.Size = new System.Drawing.Size(272, 79);
		this.txtControlHeadersScheme.TabIndex = 58;
		// 
		// lblControlStructuresMinimumConditions
		// 
		this.lblControlStructuresMinimumConditions.Location = new System.Drawing.Point(38, 179);
		this.lblControlStructuresMinimumConditions.Name = "lblControlStructuresMinimumConditions";
		this.lblControlStructuresMinimumConditions.Size = new System.Drawing.Size(318, 20);
		this.lblControlStructuresMinimumConditions.TabIndex = 54;
		this.lblControlStructuresMinimumConditions.Text = "Minimum number of conditions:";
		// 
		// numControlStructuresMinimumConditions
		// 
		this.numControlStructuresMinimumConditions.Location = new System.Drawing.Point(360, 176);
		this.numControlStructuresMinimumConditions.Maximum = new decimal(new int[] {10, 0, 0, 0});
		this.numControlStructuresMinimumConditions.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numControlStructuresMinimumConditions.Name = "numControlStructuresMinimumConditions";
		this.numControlStructuresMinimumConditions.Size = new System.Drawing.Size(44, 22);
		this.numControlStructuresMinimumConditions.TabIndex = 55;
		this.numControlStructuresMinimumConditions.Value = new decimal(new int[] {2, 0, 0, 0});
		this.numControlStructuresMinimumConditions.ValueChanged += numControlStructuresMinimumConditions_ValueChanged;
		// 
		// chkControlStructuresIndentClosingParenthesis
		// 
		this.chkControlStructuresIndentClosingParenthesis.Location = new System.Drawing.Point(72, 148);
		this.chkControlStructuresIndentClosingParenthesis.Name = "chkControlStructuresIndentClosingParenthesis";
		this.chkControlStructuresIndentClosingParenthesis.Size = new System.Drawing.Size(316, 24);
		this.chkControlStructuresIndentClosingParenthesis.TabIndex = 53;
		this.chkControlStructuresIndentClosingParenthesis.Text = "Indent closing parenthesis";
		this.chkControlStructuresIndentClosingParenthesis.UseVisualStyleBackColor = true;
		this.chkControlStructuresIndentClosingParenthesis.CheckedChanged += chkControlStructuresIndentClosingParenthesis_CheckedChanged;
		// 
		// chkControlStructuresClosingParenthesisOnNewLine
		// 
		this.chkControlStructuresClosingParenthesisOnNewLine.Location = new System.Drawing.Point(42, 123);
		this.chkControlStructuresClosingParenthesisOnNewLine.Name = "chkControlStructuresClosingParenthesisOnNewLine";
		this.chkControlStructuresClosingParenthesisOnNewLine.Size = new System.Drawing.Size(346, 24);
		this.chkControlStructuresClosingParenthesisOnNewLine.TabIndex = 52;
		this.chkControlStructuresClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
		this.chkControlStructuresClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
		this.chkControlStructuresClosingParenthesisOnNewLine.CheckedChanged += chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged;
		// 
		// chkBreakControlStatements
		// 
		this.chkBreakControlStatements.Location = new System.Drawing.Point(12, 12);
		this.chkBreakControlStatements.Name = "chkBreakControlStatements";
		this.chkBreakControlStatements.Size = new System.Drawing.Size(390, 24);
		this.chkBreakControlStatements.TabIndex = 48;
		this.chkBreakControlStatements.Text = "Break on primary conditions";
		this.chkBreakControlStatements.UseVisualStyleBackColor = true;
		this.chkBreakControlStatements.CheckedChanged += chkBreakControlStatements_CheckedChanged;
		// 
		// optLinesEndWithLogicalOps
		// 
		this.optLinesEndWithLogicalOps.Location = new System.Drawing.Point(42, 67);
		this.optLinesEndWithLogicalOps.Name = "optLinesEndWithLogicalOps";
		this.optLinesEndWithLogicalOps.Size = new System.Drawing.Size(346, 24);
		this.optLinesEndWithLogicalOps.TabIndex = 50;
		this.optLinesEndWithLogicalOps.Text = "Lines end with logical operators";
		this.optLinesEndWithLogicalOps.UseVisualStyleBackColor = true;
		// 
		// optLinesStartWithLogicalOps
		// 
		this.optLinesStartWithLogicalOps.Checked = true;
		this.optLinesStartWithLogicalOps.Location = new System.Drawing.Point(42, 42);
		this.optLinesStartWithLogicalOps.Name = "optLinesStartWithLogicalOps";
		this.optLinesStartWithLogicalOps.Size = new System.Drawing.Size(346, 24);
		this.optLinesStartWithLogicalOps.TabIndex = 49;
		this.optLinesStartWithLogicalOps.TabStop = true;
		this.optLinesStartWithLogicalOps.Text = "Lines start with logical operators";
		this.optLinesStartWithLogicalOps.UseVisualStyleBackColor = true;
		this.optLinesStartWithLogicalOps.CheckedChanged += optLinesStartWithLogicalOps_CheckedChanged;
		//
		// tabMethodDeclarations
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
		this.tabMethodDeclarations.Location = new System.Drawing.Point(4, 28);
		this.tabMethodDeclarations.Name = "tabMethodDeclarations";
		this.tabMethodDeclarations.Size = new System.Drawing.Size(695, 246);
		this.tabMethodDeclarations.TabIndex = 10;
		this.tabMethodDeclarations.Text = "Method Declarations";
		// 
		// panMethodDeclarations
		// 
		this.panMethodDeclarations.Controls.Add(this.optMethodDeclarationsEitherCondition);
		this.panMethodDeclarations.Controls.Add(this.optMethodDeclarationsBothConditions);
		this.panMethodDeclarations.Location = new System.Drawing.Point(409, 115);
		this.panMethodDeclarations.Name = "panMethodDeclarations";
		this.panMethodDeclarations.Size = new System.Drawing.Size(255, 64);
		this.panMethodDeclarations.TabIndex = 65;
		// 
		// optMethodDeclarationsEitherCondition
		// 
		this.optMethodDeclarationsEitherCondition.Location = new System.Drawing.Point(12, 34);
		this.optMethodDeclarationsEitherCondition.Name = "optMethodDeclarationsEitherCondition";
		this.optMethodDeclarationsEitherCondition.Size = new System.Drawing.Size(240, 24);
		this.optMethodDeclarationsEitherCondition.TabIndex = 1;
		this.optMethodDeclarationsEitherCondition.Text = "Require either condition";
		this.optMethodDeclarationsEitherCondition.UseVisualStyleBackColor = true;
		// 
		// optMethodDeclarationsBothConditions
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
		// lblMethodDeclarationsMinimumLineLength
		// 
		this.lblMethodDeclarationsMinimumLineLength.Location = new System.Drawing.Point(38, 154);
		this.lblMethodDeclarationsMinimumLineLength.Name = "lblMethodDeclarationsMinimumLineLength";
		this.lblMethodDeclarationsMinimumLineLength.Size = new System.Drawing.Size(316, 20);
		this.lblMethodDeclarationsMinimumLineLength.TabIndex = 62;
		this.lblMethodDeclarationsMinimumLineLength.Text = "Minimum line length in characters:";
		// 
		// numMethodDeclarationsMinimumLineLength
		// 
		this.numMethodDeclarationsMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.Location = new System.Drawing.Point(358, 151);
		this.numMethodDeclarationsMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.Name = "numMethodDeclarationsMinimumLineLength";
		this.numMethodDeclarationsMinimumLineLength.Size = new System.Drawing.Size(44, 22);
		this.numMethodDeclarationsMinimumLineLength.TabIndex = 63;
		this.numMethodDeclarationsMinimumLineLength.Value = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumLineLength.ValueChanged += numMethodDeclarationsMinimumLineLength_ValueChanged;
		// 
		// chkMethodDeclarationsFirstItemOnNewLine
		// 
		this.chkMethodDeclarationsFirstItemOnNewLine.Location = new System.Drawing.Point(42, 42);
		this.chkMethodDeclarationsFirstItemOnNewLine.Name = "chkMethodDeclarationsFirstItemOnNewLine";
		this.chkMethodDeclarationsFirstItemOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodDeclarationsFirstItemOnNewLine.TabIndex = 57;
		this.chkMethodDeclarationsFirstItemOnNewLine.Text = "First parameter on new line";
		this.chkMethodDeclarationsFirstItemOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodDeclarationsFirstItemOnNewLine.CheckedChanged += chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged;
		// 
		// txtMethodDeclarationsScheme
		// 
		this.txtMethodDeclarationsScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtMethodDeclarationsScheme.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.txtMethodDeclarationsScheme.Location = new System.Drawing.Point(358, 12);
		this.txtMethodDeclarationsScheme.Multiline = true;
		this.txtMethodDeclarationsScheme.Name = "txtMethodDeclarationsScheme";
		this.txtMethodDeclarationsScheme.ReadOnly = true;
		this.txtMethodDeclarationsScheme.Size = new System.Drawing.Size(323, 79);
		this.txtMethodDeclarationsScheme.TabIndex = 64;
		// 
		// lblMethodDeclarationsMinimumItems
		// 
		this.lblMethodDeclarationsMinimumItems.Location = new System.Drawing.Point(38, 124);
		this.lblMethodDeclarationsMinimumItems.Name = "lblMethodDeclarationsMinimumItems";
		this.lblMethodDeclarationsMinimumItems.Size = new System.Drawing.Size(316, 20);
		this.lblMethodDeclarationsMinimumItems.TabIndex = 60;
		this.lblMethodDeclarationsMinimumItems.Text = "Minimum number of parameters:";
		// 
		// numMethodDeclarationsMinimumItems
		// 
		this.numMethodDeclarationsMinimumItems.Location = new System.Drawing.Point(358, 121);
		this.numMethodDeclarationsMinimumItems.Maximum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodDeclarationsMinimumItems.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodDeclarationsMinimumItems.Name = "numMethodDeclarationsMinimumItems";
		this.numMethodDeclarationsMinimumItems.Size = new System.Drawing.Size(44, 22);
		this.numMethodDeclarationsMinimumItems.TabIndex = 61;
		this.numMethodDeclarationsMinimumItems.Value = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodDeclarationsMinimumItems.ValueChanged += numMethodDeclarationsMinimumItems_ValueChanged;
		// 
		// chkMethodDeclarationsIndentClosingParenthesis
		// 
		this.chkMethodDeclarationsIndentClosingParenthesis.Location = new System.Drawing.Point(72, 92);
		this.chkMethodDeclarationsIndentClosingParenthesis.Name = "chkMethodDeclarationsIndentClosingParenthesis";
		this.chkMethodDeclarationsIndentClosingParenthesis.Size = new System.Drawing.Size(308, 24);
		this.chkMethodDeclarationsIndentClosingParenthesis.TabIndex = 59;
		this.chkMethodDeclarationsIndentClosingParenthesis.Text = "Indent closing parenthesis";
		this.chkMethodDeclarationsIndentClosingParenthesis.UseVisualStyleBackColor = true;
		this.chkMethodDeclarationsIndentClosingParenthesis.CheckedChanged += chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged;
		// 
		// chkMethodDeclarationsClosingParenthesisOnNewLine
		// 
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Location = new System.Drawing.Point(42, 67);
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Name = "chkMethodDeclarationsClosingParenthesisOnNewLine";
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.TabIndex = 58;
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodDeclarationsClosingParenthesisOnNewLine.CheckedChanged += chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged;
		// 
		// chkBreakMethodDeclarations
		// 
		this.chkBreakMethodDeclarations.Location = new System.Drawing.Point(12, 12);
		this.chkBreakMethodDeclarations.Name = "chkBreakMethodDeclarations";
		this.chkBreakMethodDeclarations.Size = new System.Drawing.Size(340, 24);
		this.chkBreakMethodDeclarations.TabIndex = 56;
		this.chkBreakMethodDeclarations.Text = "Break on parameters";
		this.chkBreakMethodDeclarations.UseVisualStyleBackColor = true;
		this.chkBreakMethodDeclarations.CheckedChanged += chkBreakMethodDeclarations_CheckedChanged;
		//
		// tabMethodCalls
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
		this.tabMethodCalls.Location = new System.Drawing.Point(4, 28);
		this.tabMethodCalls.Name = "tabMethodCalls";
		this.tabMethodCalls.Size = new System.Drawing.Size(695, 246);
		this.tabMethodCalls.TabIndex = 11;
		this.tabMethodCalls.Text = "Method Calls";
		// 
		// panMethodCalls
		// 
		this.panMethodCalls.Controls.Add(this.optMethodCallsEitherCondition);
		this.panMethodCalls.Controls.Add(this.optMethodCallsBothConditions);
		this.panMethodCalls.Location = new System.Drawing.Point(409, 115);
		this.panMethodCalls.Name = "panMethodCalls";
		this.panMethodCalls.Size = new System.Drawing.Size(255, 64);
		this.panMethodCalls.TabIndex = 75;
		// 
		// optMethodCallsEitherCondition
		// 
		this.optMethodCallsEitherCondition.Location = new System.Drawing.Point(12, 34);
		this.optMethodCallsEitherCondition.Name = "optMethodCallsEitherCondition";
		this.optMethodCallsEitherCondition.Size = new System.Drawing.Size(240, 24);
		this.optMethodCallsEitherCondition.TabIndex = 1;
		this.optMethodCallsEitherCondition.Text = "Require either condition";
		this.optMethodCallsEitherCondition.UseVisualStyleBackColor = true;
		// 
		// optMethodCallsBothConditions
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
		// lblMethodCallsMinimumLineLength
		// 
		this.lblMethodCallsMinimumLineLength.Location = new System.Drawing.Point(38, 154);
		this.lblMethodCallsMinimumLineLength.Name = "lblMethodCallsMinimumLineLength";
		this.lblMethodCallsMinimumLineLength.Size = new System.Drawing.Size(316, 20);
		this.lblMethodCallsMinimumLineLength.TabIndex = 72;
		this.lblMethodCallsMinimumLineLength.Text = "Minimum line length in characters:";
		// 
		// numMethodCallsMinimumLineLength
		// 
		this.numMethodCallsMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.Location = new System.Drawing.Point(358, 151);
		this.numMethodCallsMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.Name = "numMethodCallsMinimumLineLength";
		this.numMethodCallsMinimumLineLength.Size = new System.Drawing.Size(44, 22);
		this.numMethodCallsMinimumLineLength.TabIndex = 73;
		this.numMethodCallsMinimumLineLength.Value = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumLineLength.ValueChanged += numMethodCallsMinimumLineLength_ValueChanged;
		// 
		// chkMethodCallsFirstItemOnNewLine
		// 
		this.chkMethodCallsFirstItemOnNewLine.Location = new System.Drawing.Point(42, 42);
		this.chkMethodCallsFirstItemOnNewLine.Name = "chkMethodCallsFirstItemOnNewLine";
		this.chkMethodCallsFirstItemOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodCallsFirstItemOnNewLine.TabIndex = 67;
		this.chkMethodCallsFirstItemOnNewLine.Text = "First argument on new line";
		this.chkMethodCallsFirstItemOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodCallsFirstItemOnNewLine.CheckedChanged += chkMethodCallsFirstItemOnNewLine_CheckedChanged;
		// 
		// txtMethodCallsScheme
		// 
		this.txtMethodCallsScheme.BackColor = System.Drawing.SystemColors.Window;
		this.txtMethodCallsScheme.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.txtMethodCallsScheme.Location = new System.Drawing.Point(358, 12);
		this.txtMethodCallsScheme.Multiline = true;
		this.txtMethodCallsScheme.Name = "txtMethodCallsScheme";
		this.txtMethodCallsScheme.ReadOnly = true;
		this.txtMethodCallsScheme.Size = new System.Drawing.Size(323, 79);
		this.txtMethodCallsScheme.TabIndex = 74;
		// 
		// lblMethodCallsMinimumItems
		// 
		this.lblMethodCallsMinimumItems.Location = new System.Drawing.Point(38, 124);
		this.lblMethodCallsMinimumItems.Name = "lblMethodCallsMinimumItems";
		this.lblMethodCallsMinimumItems.Size = new System.Drawing.Size(316, 20);
		this.lblMethodCallsMinimumItems.TabIndex = 70;
		this.lblMethodCallsMinimumItems.Text = "Minimum number of arguments:";
		// 
		// numMethodCallsMinimumItems
		// 
		this.numMethodCallsMinimumItems.Location = new System.Drawing.Point(358, 121);
		this.numMethodCallsMinimumItems.Maximum = new decimal(new int[] {10, 0, 0, 0});
		this.numMethodCallsMinimumItems.Minimum = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodCallsMinimumItems.Name = "numMethodCallsMinimumItems";
		this.numMethodCallsMinimumItems.Size = new System.Drawing.Size(44, 22);
		this.numMethodCallsMinimumItems.TabIndex = 71;
		this.numMethodCallsMinimumItems.Value = new decimal(new int[] {2, 0, 0, 0});
		this.numMethodCallsMinimumItems.ValueChanged += numMethodCallsMinimumItems_ValueChanged;
		// 
		// chkMethodCallsIndentClosingParenthesis
		// 
		this.chkMethodCallsIndentClosingParenthesis.Location = new System.Drawing.Point(72, 92);
		this.chkMethodCallsIndentClosingParenthesis.Name = "chkMethodCallsIndentClosingParenthesis";
		this.chkMethodCallsIndentClosingParenthesis.Size = new System.Drawing.Size(311, 24);
		this.chkMethodCallsIndentClosingParenthesis.TabIndex = 69;
		this.chkMethodCallsIndentClosingParenthesis.Text = "Indent closing parenthesis";
		this.chkMethodCallsIndentClosingParenthesis.UseVisualStyleBackColor = true;
		this.chkMethodCallsIndentClosingParenthesis.CheckedChanged += chkMethodCallsIndentClosingParenthesis_CheckedChanged;
		// 
		// chkMethodCallsClosingParenthesisOnNewLine
		// 
		this.chkMethodCallsClosingParenthesisOnNewLine.Location = new System.Drawing.Point(42, 67);
		this.chkMethodCallsClosingParenthesisOnNewLine.Name = "chkMethodCallsClosingParenthesisOnNewLine";
		this.chkMethodCallsClosingParenthesisOnNewLine.Size = new System.Drawing.Size(312, 24);
		this.chkMethodCallsClosingParenthesisOnNewLine.TabIndex = 68;
		this.chkMethodCallsClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
		this.chkMethodCallsClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
		this.chkMethodCallsClosingParenthesisOnNewLine.CheckedChanged += chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged;
		// 
		// chkBreakMethodCalls
		// 
		this.chkBreakMethodCalls.Location = new System.Drawing.Point(12, 12);
		this.chkBreakMethodCalls.Name = "chkBreakMethodCalls";
		this.chkBreakMethodCalls.Size = new System.Drawing.Size(340, 24);
		this.chkBreakMethodCalls.TabIndex = 66;
		this.chkBreakMethodCalls.Text = "Break on arguments";
		this.chkBreakMethodCalls.UseVisualStyleBackColor = true;
		this.chkBreakMethodCalls.CheckedChanged += chkBreakMethodCalls_CheckedChanged;
		//
		// tabStringLiteralConcatenation
		// 
		this.tabStringLiteralConcatenation.BackColor = System.Drawing.SystemColors.Window;
		this.tabStringLiteralConcatenation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabStringLiteralConcatenation.Controls.Add(this.lblStringConcatenationMinimumLineLength);
		this.tabStringLiteralConcatenation.Controls.Add(this.numStringConcatenationMinimumLineLength);
		this.tabStringLiteralConcatenation.Controls.Add(this.txtStringConcatenationSchema);
		this.tabStringLiteralConcatenation.Controls.Add(this.chkBreakStringLiteralConcatenation);
		this.tabStringLiteralConcatenation.Controls.Add(this.optLinesEndWithConcatenationOperator);
		this.tabStringLiteralConcatenation.Controls.Add(this.optLinesStartWithConcatenationOperator);
		this.tabStringLiteralConcatenation.Location = new System.Drawing.Point(4, 28);
		this.tabStringLiteralConcatenation.Name = "tabStringLiteralConcatenation";
		this.tabStringLiteralConcatenation.Size = new System.Drawing.Size(695, 246);
		this.tabStringLiteralConcatenation.TabIndex = 13;
		this.tabStringLiteralConcatenation.Text = "String Literal Concatenation";
		// 
		// lblStringConcatenationMinimumLineLength
		// 
		this.lblStringConcatenationMinimumLineLength.Location = new System.Drawing.Point(42, 99);
		this.lblStringConcatenationMinimumLineLength.Name = "lblStringConcatenationMinimumLineLength";
		this.lblStringConcatenationMinimumLineLength.Size = new System.Drawing.Size(324, 20);
		this.lblStringConcatenationMinimumLineLength.TabIndex = 62;
		this.lblStringConcatenationMinimumLineLength.Text = "Minimum line length in characters:";
		// 
		// numStringConcatenationMinimumLineLength
		// 
		this.numStringConcatenationMinimumLineLength.Increment = new decimal(new int[] {10, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.Location = new System.Drawing.Point(371, 96);
		this.numStringConcatenationMinimumLineLength.Maximum = new decimal(new int[] {200, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.Minimum = new decimal(new int[] {10, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.Name = "numStringConcatenationMinimumLineLength";
		this.numStringConcatenationMinimumLineLength.Size = new System.Drawing.Size(44, 22);
		this.numStringConcatenationMinimumLineLength.TabIndex = 63;
		this.numStringConcatenationMinimumLineLength.Value = new decimal(new int[] {50, 0, 0, 0});
		this.numStringConcatenationMinimumLineLength.ValueChanged += numStringConcatenationMinimumLineLength_ValueChanged;
		// 
		// txtStringConcatenationSchema
		// 
		this.txtStringConcatenationSchema.BackColor = System.Drawing.SystemColors.Window;
		this.txtStringConcatenationSchema.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.txtStringConcatenationSchema.Location = new System.Drawing.Point(12, 132);
		this.txtStringConcatenationSchema.Multiline = true;
		this.txtStringConcatenationSchema.Name = "txtStringConcatenationSchema";
		this.txtStringConcatenationSchema.ReadOnly = true;
		this.txtStringConcatenationSchema.Size = new System.Drawing.Size(670, 98);
		this.txtStringConcatenationSchema.TabIndex = 64;
		// 
		// chkBreakStringLiteralConcatenation
		// 
		this.chkBreakStringLiteralConcatenation.Location = new System.Drawing.Point(12, 12);
		this.chkBreakStringLiteralConcatenation.Name = "chkBreakStringLiteralConcatenation";
		this.chkBreakStringLiteralConcatenation.Size = new System.Drawing.Size(390, 24);
		this.chkBreakStringLiteralConcatenation.TabIndex = 59;
		this.chkBreakStringLiteralConcatenation.Text = "Break on concatenation operator";
		this.chkBreakStringLiteralConcatenation.UseVisualStyleBackColor = true;
		this.chkBreakStringLiteralConcatenation.CheckedChanged += chkBreakStringLiteralConcatenation_CheckedChanged;
		// 
		// optLinesEndWithConcatenationOperator
		// 
		this.optLinesEndWithConcatenationOperator.Location = new System.Drawing.Point(42, 67);
		this.optLinesEndWithConcatenationOperator.Name = "optLinesEndWithConcatenationOperator";
		this.optLinesEndWithConcatenationOperator.Size = new System.Drawing.Size(419, 24);
		this.optLinesEndWithConcatenationOperator.TabIndex = 61;
		this.optLinesEndWithConcatenationOperator.Text = "Lines end with concatenation operator";
		this.optLinesEndWithConcatenationOperator.UseVisualStyleBackColor = true;
		this.optLinesEndWithConcatenationOperator.CheckedChanged += optLinesEndWithConcatenationOperator_CheckedChanged;
		// 
		// optLinesStartWithConcatenationOperator
		// 
		this.optLinesStartWithConcatenationOperator.Checked = true;
		this.optLinesStartWithConcatenationOperator.Location = new System.Drawing.Point(42, 42);
		this.optLinesStartWithConcatenationOperator.Name = "optLinesStartWithConcatenationOperator";
		this.optLinesStartWithConcatenationOperator.Size = new System.Drawing.Size(419, 24);
		this.optLinesStartWithConcatenationOperator.TabIndex = 60;
		this.optLinesStartWithConcatenationOperator.TabStop = true;
		this.optLinesStartWithConcatenationOperator.Text = "Lines start with concatenation operator";
		this.optLinesStartWithConcatenationOperator.UseVisualStyleBackColor = true;
		this.optLinesStartWithConcatenationOperator.CheckedChanged += optLinesStartWithConcatenationOperator_CheckedChanged;
		//
		// tabLINQ
		// 
		this.tabLINQ.BackColor = System.Drawing.SystemColors.Window;
		this.tabLINQ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabLINQ.Controls.Add(this.chkStartLINQQueriesOnNewLine);
		this.tabLINQ.Controls.Add(this.chkBreakLINQQueriesOnKeywords);
		this.tabLINQ.Location = new System.Drawing.Point(4, 28);
		this.tabLINQ.Name = "tabLINQ";
		this.tabLINQ.Size = new System.Drawing.Size(695, 246);
		this.tabLINQ.TabIndex = 12;
		this.tabLINQ.Text = "LINQ";
		// 
		// chkStartLINQQueriesOnNewLine
		// 
		this.chkStartLINQQueriesOnNewLine.Location = new System.Drawing.Point(12, 12);
		this.chkStartLINQQueriesOnNewLine.Name = "chkStartLINQQueriesOnNewLine";
		this.chkStartLINQQueriesOnNewLine.Size = new System.Drawing.Size(351, 24);
		this.chkStartLINQQueriesOnNewLine.TabIndex = 50;
		this.chkStartLINQQueriesOnNewLine.Text = "Start LINQ queries on a new line";
		this.chkStartLINQQueriesOnNewLine.UseVisualStyleBackColor = true;
		// 
		// chkBreakLINQQueriesOnKeywords
		// 
		this.chkBreakLINQQueriesOnKeywords.Location = new System.Drawing.Point(12, 37);
		this.chkBreakLINQQueriesOnKeywords.Name = "chkBreakLINQQueriesOnKeywords";
		this.chkBreakLINQQueriesOnKeywords.Size = new System.Drawing.Size(351, 24);
		this.chkBreakLINQQueriesOnKeywords.TabIndex = 51;
		this.chkBreakLINQQueriesOnKeywords.Text = "Break LINQ queries on keywords";
		this.chkBreakLINQQueriesOnKeywords.UseVisualStyleBackColor = true;
		//
		// tabVBTargetOther
		// 
		this.tabVBTargetOther.BackColor = System.Drawing.SystemColors.Window;
		this.tabVBTargetOther.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabVBTargetOther.Controls.Add(this.chkOmitByVal);
		this.tabVBTargetOther.Controls.Add(this.chkUseGenerousLineSpacing);
		this.tabVBTargetOther.Controls.Add(this.chkOmitParenthesesOnPropertyDeclarations);
		this.tabVBTargetOther.Controls.Add(this.chkUseAsNew);
		this.tabVBTargetOther.Controls.Add(this.chkUseImplicitLineContinuations);
		this.tabVBTargetOther.Controls.Add(this.chkUseSingleLineIfStatements);
		this.tabVBTargetOther.Controls.Add(this.chkOmitParenthesesOnDefaultConstructorCalls);
		this.tabVBTargetOther.Controls.Add(this.chkIncludeNextTags);
		this.tabVBTargetOther.Location = new System.Drawing.Point(4, 28);
		this.tabVBTargetOther.Name = "tabVBTargetOther";
		this.tabVBTargetOther.Size = new System.Drawing.Size(695, 246);
		this.tabVBTargetOther.TabIndex = 8;
		this.tabVBTargetOther.Text = "Other";
		// 
		// chkOmitByVal
		// 
		this.chkOmitByVal.Location = new System.Drawing.Point(12, 137);
		this.chkOmitByVal.Name = "chkOmitByVal";
		this.chkOmitByVal.Size = new System.Drawing.Size(582, 24);
		this.chkOmitByVal.TabIndex = 22;
		this.chkOmitByVal.Text = "Omit the 'ByVal' specifier for parameters";
		this.chkOmitByVal.UseVisualStyleBackColor = true;
		// 
		// chkUseGenerousLineSpacing
		// 
		this.chkUseGenerousLineSpacing.Location = new System.Drawing.Point(12, 162);
		this.chkUseGenerousLineSpacing.Name = "chkUseGenerousLineSpacing";
		this.chkUseGenerousLineSpacing.Size = new System.Drawing.Size(343, 24);
		this.chkUseGenerousLineSpacing.TabIndex = 23;
		this.chkUseGenerousLineSpacing.Text = "Use generous line spacing";
		this.chkUseGenerousLineSpacing.UseVisualStyleBackColor = true;
		// 
		// chkOmitParenthesesOnPropertyDeclarations
		// 
		this.chkOmitParenthesesOnPropertyDeclarations.Location = new System.Drawing.Point(12, 187);
		this.chkOmitParenthesesOnPropertyDeclarations.Name = "chkOmitParenthesesOnPropertyDeclarations";
		this.chkOmitParenthesesOnPropertyDeclarations.Size = new System.Drawing.Size(451, 24);
		this.chkOmitParenthesesOnPropertyDeclarations.TabIndex = 24;
		this.chkOmitParenthesesOnPropertyDeclarations.Text = "Omit parentheses on property declarations";
		this.chkOmitParenthesesOnPropertyDeclarations.UseVisualStyleBackColor = true;
		// 
		// chkUseAsNew
		// 
		this.chkUseAsNew.Location = new System.Drawing.Point(12, 37);
		this.chkUseAsNew.Name = "chkUseAsNew";
		this.chkUseAsNew.Size = new System.Drawing.Size(394, 24);
		this.chkUseAsNew.TabIndex = 18;
		this.chkUseAsNew.Text = "Shorten declarations to 'As New'";
		this.chkUseAsNew.UseVisualStyleBackColor = true;
		// 
		// chkUseImplicitLineContinuations
		// 
		this.chkUseImplicitLineContinuations.Location = new System.Drawing.Point(12, 62);
		this.chkUseImplicitLineContinuations.Name = "chkUseImplicitLineContinuations";
		this.chkUseImplicitLineContinuations.Size = new System.Drawing.Size(516, 24);
		this.chkUseImplicitLineContinuations.TabIndex = 19;
		this.chkUseImplicitLineContinuations.Text = "Use implicit line continuations";
		this.chkUseImplicitLineContinuations.UseVisualStyleBackColor = true;
		// 
		// chkUseSingleLineIfStatements
		// 
		this.chkUseSingleLineIfStatements.Location = new System.Drawing.Point(12, 12);
		this.chkUseSingleLineIfStatements.Name = "chkUseSingleLineIfStatements";
		this.chkUseSingleLineIfStatements.Size = new System.Drawing.Size(361, 24);
		this.chkUseSingleLineIfStatements.TabIndex = 17;
		this.chkUseSingleLineIfStatements.Text = "Use single-line 'If' statements";
		this.chkUseSingleLineIfStatements.UseVisualStyleBackColor = true;
		// 
		// chkOmitParenthesesOnDefaultConstructorCalls
		// 
		this.chkOmitParenthesesOnDefaultConstructorCalls.Location = new System.Drawing.Point(12, 112);
		this.chkOmitParenthesesOnDefaultConstructorCalls.Name = "chkOmitParenthesesOnDefaultConstructorCalls";
		this.chkOmitParenthesesOnDefaultConstructorCalls.Size = new System.Drawing.Size(466, 24);
		this.chkOmitParenthesesOnDefaultConstructorCalls.TabIndex = 21;
		this.chkOmitParenthesesOnDefaultConstructorCalls.Text = "Omit parentheses on default constructor calls";
		this.chkOmitParenthesesOnDefaultConstructorCalls.UseVisualStyleBackColor = true;
		// 
		// chkIncludeNextTags
		// 
		this.chkIncludeNextTags.Location = new System.Drawing.Point(12, 87);
		this.chkIncludeNextTags.Name = "chkIncludeNextTags";
		this.chkIncludeNextTags.Size = new System.Drawing.Size(648, 24);
		this.chkIncludeNextTags.TabIndex = 20;
		this.chkIncludeNextTags.Text = "Add 'For' loop variable names to the closing 'Next' statements (e.g., Next i)";
		this.chkIncludeNextTags.UseVisualStyleBackColor = true;
		//
		// frmCodeFormatting
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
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
		this.Name = "frmCodeFormatting";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.tabMain.ResumeLayout(false);
		this.tabBraces.ResumeLayout(false);
		this.tabBraces.PerformLayout();
		this.tabIndentation.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.numTabSize)).EndInit();
		this.tabSpacing.ResumeLayout(false);
		this.tabSpacing.PerformLayout();
		this.tabLineEndings.ResumeLayout(false);
		this.tabPointers.ResumeLayout(false);
		this.tabVBTargetArrays.ResumeLayout(false);
		this.tabVBTargetNullables.ResumeLayout(false);
		this.tabControlStatements.ResumeLayout(false);
		this.tabControlStatements.PerformLayout();
		this.panControlStructures.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.numControlStructuresMinimumLineLength)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.numControlStructuresMinimumConditions)).EndInit();
		this.tabMethodDeclarations.ResumeLayout(false);
		this.tabMethodDeclarations.PerformLayout();
		this.panMethodDeclarations.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.numMethodDeclarationsMinimumLineLength)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.numMethodDeclarationsMinimumItems)).EndInit();
		this.tabMethodCalls.ResumeLayout(false);
		this.tabMethodCalls.PerformLayout();
		this.panMethodCalls.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.numMethodCallsMinimumLineLength)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.numMethodCallsMinimumItems)).EndInit();
		this.tabStringLiteralConcatenation.ResumeLayout(false);
		this.tabStringLiteralConcatenation.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numStringConcatenationMinimumLineLength)).EndInit();
		this.tabLINQ.ResumeLayout(false);
		this.tabVBTargetOther.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
