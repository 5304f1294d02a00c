/*
 * Lets the user edit the white-space formatting options for the current conversion target in a
 * tabbed dialog, and writes them back to Options only when OK is pressed. The constructor first
 * drops the pages that do not apply to the source or target language. It then loads each option
 * from Options.WhiteSpace and Options.CStyle into its control, and moves controls up on the
 * control statements page for VB. Each page with a preview box re-renders that preview from the
 * live control states through an Options render method whenever one of its controls changes. A
 * readonly flag per page stops that re-rendering while the constructor loads the page, and one
 * render call follows each load; enabled states cascade from a master break checkbox and from each
 * closing parenthesis checkbox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class WhiteSpaceFormattingForm : EditorHelpBase
{
    /// <summary>
    /// Suppresses the braces preview while the constructor loads that page. Setting a control
    /// raises its change handler, and GenerateBraceSchemeString returns early while this flag is
    /// true. Being readonly, the flag can change only inside the constructor, so after construction
    /// it is always false and every handler re-renders.
    /// </summary>
    private readonly bool _SettingsInited;
    /// <summary>
    /// Same guard for GenerateCSTargetBraceSchemeString while the C-style spacing page loads.
    /// </summary>
    private readonly bool _CStyleSettingsInited;
    /// <summary>
    /// Guard for UpdateControlStructuresSchema while the control statements page loads.
    /// </summary>
    private readonly bool _BreakControlStatementsSettingsInited;
    /// <summary>
    /// Guard for UpdateMethodDeclarationsSchema while the method declarations page loads.
    /// </summary>
    private readonly bool _BreakMethodDeclarationSettingsInited;
    /// <summary>
    /// Guard for UpdateMethodCallsSchema while the method calls page loads.
    /// </summary>
    private readonly bool _BreakMethodCallSettingsInited;
    /// <summary>
    /// Guard for UpdateStringConcatenationSchema while the concatenation page loads.
    /// </summary>
    private readonly bool _BreakStringLiteralConcatenationSettingsInited;

    private System.ComponentModel.IContainer components;
    private Button cmdCancel;
    private Button cmdOK;
    private TabControl tabMain;
    private TabPage tabBraces;
    private CheckBox chkRegardCommentsAsStatements;
    private CheckBox chkPlaceWhileOnSameLineAsClosingBrace;
    private CheckBox chkPlaceElseAndCatchOnSameLineAsClosingBrace;
    private CheckBox chkRemoveBracesForSingleStatementBlocks;
    private TextBox txtBracesScheme;
    private CheckBox chkIndentBraces;
    private RadioButton optOpeningBracesOnSeparateLine;
    private RadioButton optOpeningBracesOnSameLine;
    private TabPage tabIndentation;
    private Label lblIndentType;
    private RadioButton optSpaces;
    private RadioButton optTabs;
    private Label lblIndentLength;
    private NumericUpDown numTabSize;
    private TabPage tabCStyleTargetSpacing;
    private TextBox txtSelectedScheme;
    private CheckBox chkUseSpacesAroundUnaryOperators;
    private CheckBox chkCStyleTargetEnforceSpacesAroundBinaryOperators;
    private CheckBox chkUseSpaceAfterKeywordsInControlFlow;
    private CheckBox chkPadBraceInitializers;
    private CheckBox chkPadBracketContents;
    private CheckBox chkPadParenthesisContents;
    private TabPage tabLineEndings;
    private RadioButton optSlashN;
    private RadioButton optSlashRSlashN;
    private TabPage tabPointers;
    private Label label3;
    private RadioButton optPointerCharsBeforeName;
    private RadioButton optPointerCharsAfterType;
    private CheckBox chkCStyleTargetEnforceSpaceAfterCommentToken;
    private TabPage tabControlStatements;
    private TabPage tabMethodDeclarations;
    private TabPage tabMethodCalls;
    private TabPage tabLINQ;
    private CheckBox chkStartLINQQueriesOnNewLine;
    private CheckBox chkBreakLINQQueriesOnKeywords;
    private CheckBox chkMethodCallsFirstItemOnNewLine;
    private TextBox txtMethodCallsScheme;
    private Label lblMethodCallsMinimumItems;
    private NumericUpDown numMethodCallsMinimumItems;
    private CheckBox chkMethodCallsIndentClosingParenthesis;
    private CheckBox chkMethodCallsClosingParenthesisOnNewLine;
    private CheckBox chkBreakMethodCalls;
    private CheckBox chkMethodDeclarationsFirstItemOnNewLine;
    private TextBox txtMethodDeclarationsScheme;
    private Label lblMethodDeclarationsMinimumItems;
    private NumericUpDown numMethodDeclarationsMinimumItems;
    private CheckBox chkMethodDeclarationsIndentClosingParenthesis;
    private CheckBox chkMethodDeclarationsClosingParenthesisOnNewLine;
    private CheckBox chkBreakMethodDeclarations;
    private Panel panControlStructures;
    private RadioButton optControlStructuresEitherCondition;
    private RadioButton optControlStructuresBothConditions;
    private Label lblControlStructuresMinimumLineLength;
    private NumericUpDown numControlStructuresMinimumLineLength;
    private CheckBox chkControlStructuresFirstConditionOnNewLine;
    private TextBox txtControlHeadersScheme;
    private Label lblControlStructuresMinimumConditions;
    private NumericUpDown numControlStructuresMinimumConditions;
    private CheckBox chkControlStructuresIndentClosingParenthesis;
    private CheckBox chkControlStructuresClosingParenthesisOnNewLine;
    private CheckBox chkBreakControlStatements;
    private RadioButton optLinesEndWithLogicalOps;
    private RadioButton optLinesStartWithLogicalOps;
    private TabPage tabStringLiteralConcatenation;
    private Label lblStringConcatenationMinimumLineLength;
    private NumericUpDown numStringConcatenationMinimumLineLength;
    private TextBox txtStringConcatenationSchema;
    private CheckBox chkBreakStringLiteralConcatenation;
    private RadioButton optLinesEndWithConcatenationOperator;
    private RadioButton optLinesStartWithConcatenationOperator;
    private Label label6;
    private TabPage tabVBTargetSpacing;
    private CheckBox chkVBTargetEnforceSpaceAfterCommentToken;
    private CheckBox chkVBTargetUseGenerousLineSpacing;
    private Label lblMaximumParameterCharacters;
    private NumericUpDown numMaximumNumberOfParameterCharactersPerLine;
    private Label lblMaximumArgumentCharacters;
    private NumericUpDown numMaximumNumberOfArgumentCharactersPerLine;
    private TabPage tabPythonTargetSpacing;
    private CheckBox chkPythonTargetEnforceSpacesAroundBinaryOperators;
    private CheckBox chkPythonTargetEnforceSpaceAfterCommentToken;

    /// <summary>
    /// selectedTab picks the page to show after the target-specific pages are removed; a value of
    /// -1 or below leaves the current selection as it is.
    /// </summary>
    public WhiteSpaceFormattingForm(int selectedTab)
    {
        InitializeComponent();
        // Replaces the designer's placeholder caption.
        Text = "White Space Formatting Options";
        // Removing a page keeps its controls alive. They are still loaded below and saved by
        // cmdOK_Click, so a removal only hides the choices from the user.
        if (App.TargetIsVB || App.TargetUsesFixedLineEndings)
            tabMain.TabPages.Remove(tabLineEndings);
        if (!App.TargetIsCStyle)
            tabMain.TabPages.Remove(tabPointers);
        if (!App.SourceIsCStyle && !App.SourceIsVBStyle)
            tabMain.TabPages.Remove(tabLINQ);
        // VB and Python targets have no braces or C-style spacing; the next two checks keep only
        // the Spacing page that matches the target.
        if (App.TargetIsVB || App.TargetIsPython)
        {
            tabMain.TabPages.Remove(tabBraces);
            tabMain.TabPages.Remove(tabCStyleTargetSpacing);
        }
        if (!App.TargetIsVB)
            tabMain.TabPages.Remove(tabVBTargetSpacing);
        if (!App.TargetIsPython)
            tabMain.TabPages.Remove(tabPythonTargetSpacing);

        // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so the
        // stored tab size must lie in 2..8 as set by InitializeComponent.
        numTabSize.Value = Options.WhiteSpace.TabSize;
        // optTabs starts checked in the designer, so choosing tabs raises no event. Choosing
        // spaces unchecks optTabs, and its CheckedChanged handler calls SetIndentLength.
        if (Options.WhiteSpace.UseTabs)
            optTabs.Checked = true;
        else
            optSpaces.Checked = true;
        optSlashN.Checked = Options.WhiteSpace.SlashNLineEndings;
        optSlashRSlashN.Checked = !Options.WhiteSpace.SlashNLineEndings;
        optPointerCharsAfterType.Checked = Options.WhiteSpace.PointerCharsAfterType;
        optPointerCharsBeforeName.Checked = !Options.WhiteSpace.PointerCharsAfterType;

        // Python keeps this label text, because SetIndentLength returns before it rewrites the
        // label for that target.
        if (App.TargetIsPython)
            lblIndentLength.Text = "Number of spaces";
        // Called explicitly because no change event fires when tabs stay checked, and the Python
        // enabled state has to be set in either case.
        SetIndentLength();

        // The braces page handlers are attached here rather than in InitializeComponent. All of
        // them route to GenerateBraceSchemeString, which the guard below silences while the page
        // loads.
        chkRegardCommentsAsStatements.CheckedChanged += chkRegardCommentsAsStatements_CheckedChanged;
        chkPlaceElseAndCatchOnSameLineAsClosingBrace.CheckedChanged += chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged;
        chkIndentBraces.CheckedChanged += chkIndentBraces_CheckedChanged;
        optOpeningBracesOnSeparateLine.CheckedChanged += optOpeningBracesScheme_CheckedChanged;
        optOpeningBracesOnSameLine.CheckedChanged += optOpeningBracesOnSameLine_CheckedChanged;
        chkRemoveBracesForSingleStatementBlocks.CheckedChanged += chkRemoveBracesForSingleStatementBlocks_CheckedChanged;

        _SettingsInited = true;
        // Both radio buttons are set from one flag, so exactly one of them ends up checked; each
        // raises CheckedChanged, which returns at the guard.
        optOpeningBracesOnSameLine.Checked = Options.CStyle.OpenBracesOnSameLine;
        optOpeningBracesOnSeparateLine.Checked = !Options.CStyle.OpenBracesOnSameLine;
        chkIndentBraces.Checked = Options.CStyle.IndentBraces;
        chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked = Options.CStyle.PlaceCertainKeywordsOnClosingBraceLine;
        chkPlaceWhileOnSameLineAsClosingBrace.Checked = Options.CStyle.PlaceWhileOnDoWhileClosingBraceLine;
        // Checking this box raises its handler, which enables the comments box. When the option is
        // off the box is already unchecked, so no event fires and the else branch has to disable
        // the comments box itself.
        chkRemoveBracesForSingleStatementBlocks.Checked = Options.CStyle.RemoveBracesInSingleStatementBlocks;
        if (Options.CStyle.RemoveBracesInSingleStatementBlocks)
            chkRegardCommentsAsStatements.Checked = Options.CStyle.RegardCommentsAsStatements;
        else
            chkRegardCommentsAsStatements.Enabled = false;
        // The guard is lifted before the single render, so the preview is built once from the
        // fully loaded page rather than once per control.
        _SettingsInited = false;
        GenerateBraceSchemeString();

        _CStyleSettingsInited = true;
        chkPadParenthesisContents.Checked = Options.CStyle.PadParenthesisContents;
        chkPadBraceInitializers.Checked = Options.CStyle.PadBraceInitializers;
        chkPadBracketContents.Checked = Options.CStyle.PadBracketContents;
        chkUseSpacesAroundUnaryOperators.Checked = Options.CStyle.UseSpacesAroundUnaryOperators;
        chkUseSpaceAfterKeywordsInControlFlow.Checked = Options.CStyle.UseSpaceAfterKeywordsInControlFlow;
        chkCStyleTargetEnforceSpaceAfterCommentToken.Checked = Options.CStyle.EnforceSpaceAfterCommentToken;
        chkCStyleTargetEnforceSpacesAroundBinaryOperators.Checked = Options.CStyle.EnforceSpacesAroundBinaryOperators;
        _CStyleSettingsInited = false;
        GenerateCSTargetBraceSchemeString();

        _BreakControlStatementsSettingsInited = true;

        // Checking the master box raises chkBreakControlStatements_CheckedChanged, which enables
        // the page and forces lines to start with logical operators. The saved operator position
        // is applied after that, so the forced choice does not overwrite it.
        if (Options.WhiteSpace.BreakControlStatements)
        {
            chkBreakControlStatements.Checked = true;
            if (Options.WhiteSpace.ControlStatementsLinesStartWithLogicalOps)
                optLinesStartWithLogicalOps.Checked = true;
            else
                optLinesEndWithLogicalOps.Checked = true;

            // For VB the three parenthesis checkboxes are hidden further down, so they are neither
            // loaded here nor saved by cmdOK_Click.
            if (!App.TargetIsVB)
            {
                chkControlStructuresFirstConditionOnNewLine.Checked = Options.WhiteSpace.ControlStatementsFirstConditionOnNewLine;
                // Checking the closing parenthesis box raises its handler, which enables the
                // indent box before the indent value is loaded.
                if (Options.WhiteSpace.ControlStatementsClosingParenthesisOnNewLine)
                {
                    chkControlStructuresClosingParenthesisOnNewLine.Checked = true;
                    chkControlStructuresIndentClosingParenthesis.Checked = Options.WhiteSpace.ControlStatementsIndentClosingParenthesis;
                }
                else
                    chkControlStructuresIndentClosingParenthesis.Enabled = false;
            }

            if (Options.WhiteSpace.ControlStatementsRequireBothConditions)
                optControlStructuresBothConditions.Checked = true;
            else
                optControlStructuresEitherCondition.Checked = true;
        }
        else
            SetEnableStatusOfControlStructuresOptions(false);

        // These values are loaded outside the branch, so the counts show even while disabled. They
        // must lie in 2..10 and 10..200, or the Value setter throws.
        numControlStructuresMinimumConditions.Value = Options.WhiteSpace.ControlStatementsMinimumConditions;
        numControlStructuresMinimumLineLength.Value = Options.WhiteSpace.ControlStatementsMinimumLineLength;
        _BreakControlStatementsSettingsInited = false;
        UpdateControlStructuresSchema();

        // Shifts the lower controls up into the space left by the three hidden checkboxes. With
        // the designer's 24-pixel heights the offset is 24 + 24 + 24 - 10 = 62. The heights are
        // read at run time, so DPI scaling changes the result.
        if (App.TargetIsVB)
        {
            int offset = chkControlStructuresFirstConditionOnNewLine.Height + chkControlStructuresClosingParenthesisOnNewLine.Height + chkControlStructuresIndentClosingParenthesis.Height - 10;
            chkControlStructuresFirstConditionOnNewLine.Visible = false;
            chkControlStructuresClosingParenthesisOnNewLine.Visible = false;
            chkControlStructuresIndentClosingParenthesis.Visible = false;
            lblControlStructuresMinimumConditions.Top -= offset;
            numControlStructuresMinimumConditions.Top -= offset;
            lblControlStructuresMinimumLineLength.Top -= offset;
            numControlStructuresMinimumLineLength.Top -= offset;
            panControlStructures.Top -= offset;
        }

        _BreakMethodDeclarationSettingsInited = true;
        // Follows the same pattern as control statements: checking the master box runs its
        // handler, which enables the page and sets the indent box from the closing parenthesis
        // box.
        if (Options.WhiteSpace.BreakMethodDeclarations)
        {
            chkBreakMethodDeclarations.Checked = true;
            chkMethodDeclarationsFirstItemOnNewLine.Checked = Options.WhiteSpace.MethodDeclarationsFirstItemOnNewLine;
            if (Options.WhiteSpace.MethodDeclarationsClosingParenthesisOnNewLine)
            {
                chkMethodDeclarationsClosingParenthesisOnNewLine.Checked = true;
                chkMethodDeclarationsIndentClosingParenthesis.Checked = Options.WhiteSpace.MethodDeclarationsIndentClosingParenthesis;
            }
            else
                chkMethodDeclarationsIndentClosingParenthesis.Enabled = false;
        }
        else
            SetEnableStatusOfMethodDeclarationOptions(false);

        // The character limit must lie in 10..200 and the minimum parameter count in 2..10, or the
        // Value setter throws.
        numMaximumNumberOfParameterCharactersPerLine.Value = Options.WhiteSpace.MaximumParameterCharactersPerLine;
        numMethodDeclarationsMinimumItems.Value = Options.WhiteSpace.MethodDeclarationsMinimumItems;
        _BreakMethodDeclarationSettingsInited = false;
        UpdateMethodDeclarationsSchema();

        _BreakMethodCallSettingsInited = true;
        // Uses the same loading order as method declarations, with the same 10..200 and 2..10
        // ranges for the values loaded after it.
        if (Options.WhiteSpace.BreakMethodCalls)
        {
            chkBreakMethodCalls.Checked = true;
            chkMethodCallsFirstItemOnNewLine.Checked = Options.WhiteSpace.MethodCallsFirstItemOnNewLine;
            if (Options.WhiteSpace.MethodCallsClosingParenthesisOnNewLine)
            {
                chkMethodCallsClosingParenthesisOnNewLine.Checked = true;
                chkMethodCallsIndentClosingParenthesis.Checked = Options.WhiteSpace.MethodCallsIndentClosingParenthesis;
            }
            else
                chkMethodCallsIndentClosingParenthesis.Enabled = false;
        }
        else
            SetEnableStatusOfMethodCallsOptions(false);

        numMaximumNumberOfArgumentCharactersPerLine.Value = Options.WhiteSpace.MaximumArgumentCharactersPerLine;
        numMethodCallsMinimumItems.Value = Options.WhiteSpace.MethodCallsMinimumItems;
        _BreakMethodCallSettingsInited = false;
        UpdateMethodCallsSchema();

        _BreakStringLiteralConcatenationSettingsInited = true;
        // The saved operator position is applied after the master box, whose handler only enables
        // controls and does not choose a radio button.
        if (Options.WhiteSpace.BreakConcatenatedStringLiterals)
        {
            chkBreakStringLiteralConcatenation.Checked = true;
            if (Options.WhiteSpace.ConcatenationLinesStartWithOperator)
                optLinesStartWithConcatenationOperator.Checked = true;
            else
                optLinesEndWithConcatenationOperator.Checked = true;
        }
        else
            SetEnableStatusOfStringConcatenationOvptions(false);

        // Must lie in 10..200, or the Value setter throws.
        numStringConcatenationMinimumLineLength.Value = Options.WhiteSpace.ConcatenationMinimumLineLength;

        _BreakStringLiteralConcatenationSettingsInited = false;
        UpdateStringConcatenationSchema();

        // The LINQ page has no preview, so it needs neither a guard nor a render call.
        chkStartLINQQueriesOnNewLine.Checked = Options.WhiteSpace.StartLINQQueriesOnNewLine;
        chkBreakLINQQueriesOnKeywords.Checked = Options.WhiteSpace.BreakLINQQueriesOnKeywords;
        // The VB and Python pages show the one comment token setting of the C-style spacing page.
        chkVBTargetEnforceSpaceAfterCommentToken.Checked = Options.CStyle.EnforceSpaceAfterCommentToken;
        chkVBTargetUseGenerousLineSpacing.Checked = Options.WhiteSpace.UseGenerousLineSpacing;
        chkPythonTargetEnforceSpaceAfterCommentToken.Checked = Options.CStyle.EnforceSpaceAfterCommentToken;
        chkPythonTargetEnforceSpacesAroundBinaryOperators.Checked = Options.WhiteSpace.PythonEnforceSpacesAroundBinaryOperators;

        // The index counts only the pages left after the removals above; with the braces page
        // removed, 0 selects Indentation.
        if (selectedTab > -1)
            tabMain.SelectedIndex = selectedTab;
    }

    /// <summary>
    /// Leaves Options unchanged, since controls are written back only in cmdOK_Click.
    /// </summary>
    private void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Saves every control, including disabled ones and those on removed tabs. Hidden or irrelevant
    /// options are therefore rewritten with whatever the control currently holds; only the comment
    /// token box of the VB and Python pages is saved for its own target alone.
    /// </summary>
    private void cmdOK_Click(object sender, EventArgs e)
    {
        Options.WhiteSpace.TabSize = (int)numTabSize.Value;
        Options.WhiteSpace.UseTabs = optTabs.Checked;
        Options.WhiteSpace.SlashNLineEndings = optSlashN.Checked;
        Options.WhiteSpace.PointerCharsAfterType = optPointerCharsAfterType.Checked;
        Options.CStyle.OpenBracesOnSameLine = optOpeningBracesOnSameLine.Checked;
        Options.CStyle.IndentBraces = chkIndentBraces.Checked;
        Options.CStyle.PlaceCertainKeywordsOnClosingBraceLine = chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked;
        Options.CStyle.PlaceWhileOnDoWhileClosingBraceLine = chkPlaceWhileOnSameLineAsClosingBrace.Checked;
        Options.CStyle.RemoveBracesInSingleStatementBlocks = chkRemoveBracesForSingleStatementBlocks.Checked;
        // Regarding comments as statements only applies when braces are removed, so it is stored
        // as false whenever removal is off, whatever the disabled box shows.
        if (Options.CStyle.RemoveBracesInSingleStatementBlocks)
            Options.CStyle.RegardCommentsAsStatements = chkRegardCommentsAsStatements.Checked;
        else
            Options.CStyle.RegardCommentsAsStatements = false;
        Options.CStyle.PadParenthesisContents = chkPadParenthesisContents.Checked;
        Options.CStyle.PadBraceInitializers = chkPadBraceInitializers.Checked;
        Options.CStyle.PadBracketContents = chkPadBracketContents.Checked;
        Options.CStyle.UseSpacesAroundUnaryOperators = chkUseSpacesAroundUnaryOperators.Checked;
        Options.CStyle.UseSpaceAfterKeywordsInControlFlow = chkUseSpaceAfterKeywordsInControlFlow.Checked;
        Options.CStyle.EnforceSpaceAfterCommentToken = chkCStyleTargetEnforceSpaceAfterCommentToken.Checked;
        Options.CStyle.EnforceSpacesAroundBinaryOperators = chkCStyleTargetEnforceSpacesAroundBinaryOperators.Checked;
        // The three comment token boxes share one setting; the page kept for the target wins.
        if (App.TargetIsVB)
            Options.CStyle.EnforceSpaceAfterCommentToken = chkVBTargetEnforceSpaceAfterCommentToken.Checked;
        else if (App.TargetIsPython)
            Options.CStyle.EnforceSpaceAfterCommentToken = chkPythonTargetEnforceSpaceAfterCommentToken.Checked;
        Options.WhiteSpace.UseGenerousLineSpacing = chkVBTargetUseGenerousLineSpacing.Checked;
        Options.WhiteSpace.PythonEnforceSpacesAroundBinaryOperators = chkPythonTargetEnforceSpacesAroundBinaryOperators.Checked;
        Options.WhiteSpace.StartLINQQueriesOnNewLine = chkStartLINQQueriesOnNewLine.Checked;
        Options.WhiteSpace.BreakLINQQueriesOnKeywords = chkBreakLINQQueriesOnKeywords.Checked;
        Options.WhiteSpace.BreakControlStatements = chkBreakControlStatements.Checked;
        Options.WhiteSpace.ControlStatementsLinesStartWithLogicalOps = optLinesStartWithLogicalOps.Checked;
        // For VB these three checkboxes were hidden and never loaded. Skipping them keeps the
        // stored values instead of overwriting them with the designer state.
        if (!App.TargetIsVB)
        {
            Options.WhiteSpace.ControlStatementsFirstConditionOnNewLine = chkControlStructuresFirstConditionOnNewLine.Checked;
            Options.WhiteSpace.ControlStatementsClosingParenthesisOnNewLine = chkControlStructuresClosingParenthesisOnNewLine.Checked;
            Options.WhiteSpace.ControlStatementsIndentClosingParenthesis = chkControlStructuresIndentClosingParenthesis.Checked;
        }
        Options.WhiteSpace.ControlStatementsMinimumConditions = (int)numControlStructuresMinimumConditions.Value;
        Options.WhiteSpace.ControlStatementsMinimumLineLength = (int)numControlStructuresMinimumLineLength.Value;
        Options.WhiteSpace.ControlStatementsRequireBothConditions = optControlStructuresBothConditions.Checked;
        Options.WhiteSpace.BreakMethodDeclarations = chkBreakMethodDeclarations.Checked;
        Options.WhiteSpace.MethodDeclarationsFirstItemOnNewLine = chkMethodDeclarationsFirstItemOnNewLine.Checked;
        Options.WhiteSpace.MethodDeclarationsClosingParenthesisOnNewLine = chkMethodDeclarationsClosingParenthesisOnNewLine.Checked;
        Options.WhiteSpace.MethodDeclarationsIndentClosingParenthesis = chkMethodDeclarationsIndentClosingParenthesis.Checked;
        Options.WhiteSpace.MaximumParameterCharactersPerLine = (int)numMaximumNumberOfParameterCharactersPerLine.Value;
        Options.WhiteSpace.MethodDeclarationsMinimumItems = (int)numMethodDeclarationsMinimumItems.Value;
        Options.WhiteSpace.BreakMethodCalls = chkBreakMethodCalls.Checked;
        Options.WhiteSpace.MethodCallsFirstItemOnNewLine = chkMethodCallsFirstItemOnNewLine.Checked;
        Options.WhiteSpace.MethodCallsClosingParenthesisOnNewLine = chkMethodCallsClosingParenthesisOnNewLine.Checked;
        Options.WhiteSpace.MethodCallsIndentClosingParenthesis = chkMethodCallsIndentClosingParenthesis.Checked;
        Options.WhiteSpace.MaximumArgumentCharactersPerLine = (int)numMaximumNumberOfArgumentCharactersPerLine.Value;
        Options.WhiteSpace.MethodCallsMinimumItems = (int)numMethodCallsMinimumItems.Value;
        Options.WhiteSpace.BreakConcatenatedStringLiterals = chkBreakStringLiteralConcatenation.Checked;
        Options.WhiteSpace.ConcatenationLinesStartWithOperator = optLinesStartWithConcatenationOperator.Checked;
        Options.WhiteSpace.ConcatenationMinimumLineLength = (int)numStringConcatenationMinimumLineLength.Value;

        // Setting OK lets the caller tell a save apart from a cancel.
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Shows the topic for this dialog, and sets Cancel so that the form does not enter its
    /// built-in context help mode.
    /// </summary>
    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);

        Help.ShowHelp("white-space-formatting-options");
        e.Cancel = true;
    }

    /// <summary>
    /// For Python the count is a number of spaces, so it can be used only when spaces are chosen.
    /// For other targets the count stays enabled and only the label wording changes: with tabs
    /// chosen, a value of 4 reads as 4 spaces replaced by one tab.
    /// </summary>
    private void SetIndentLength()
    {
        if (App.TargetIsPython)
        {
            lblIndentLength.Enabled = optSpaces.Checked;
            numTabSize.Enabled = optSpaces.Checked;
            return;
        }
        if (optTabs.Checked)
            lblIndentLength.Text = "Replace this many spaces with a tab";
        else
            lblIndentLength.Text = "Replace a tab with this many spaces";
    }

    /// <summary>
    /// Wired only to optTabs. Its CheckedChanged fires both when tabs are chosen and when spaces
    /// are chosen, so one handler covers the pair.
    /// </summary>
    private void optTabsOrSpaces_CheckedChanged(object sender, EventArgs e)
    {
        SetIndentLength();
    }

    /// <summary>
    /// Each of the two opening-brace handlers acts only when its own button becomes checked.
    /// Switching between the buttons raises CheckedChanged on both, but the preview renders once
    /// rather than twice.
    /// </summary>
    private void optOpeningBracesScheme_CheckedChanged(object sender, EventArgs e)
    {
        if (optOpeningBracesOnSeparateLine.Checked)
            GenerateBraceSchemeString();
    }

    private void optOpeningBracesOnSameLine_CheckedChanged(object sender, EventArgs e)
    {
        if (optOpeningBracesOnSameLine.Checked)
            GenerateBraceSchemeString();
    }

    private void chkIndentBraces_CheckedChanged(object sender, EventArgs e)
    {
        GenerateBraceSchemeString();
    }

    /// <summary>
    /// The enabled state follows the removal box. The comments box keeps its checked state while
    /// disabled, so that choice comes back when removal is turned on again.
    /// </summary>
    private void chkRemoveBracesForSingleStatementBlocks_CheckedChanged(object sender, EventArgs e)
    {
        GenerateBraceSchemeString();
        chkRegardCommentsAsStatements.Enabled = chkRemoveBracesForSingleStatementBlocks.Checked;
    }

    private void chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged(object sender, EventArgs e)
    {
        GenerateBraceSchemeString();
    }

    private void chkRegardCommentsAsStatements_CheckedChanged(object sender, EventArgs e)
    {
        GenerateBraceSchemeString();
    }

    /// <summary>
    /// All seven spacing checkbox handlers route to GenerateCSTargetBraceSchemeString, whose guard
    /// keeps them silent while the constructor loads the page.
    /// </summary>
    private void chkPadParenthesisContents_CheckedChanged(object sender, EventArgs e)
    {
        GenerateCSTargetBraceSchemeString();
    }

    private void chkPadBraceInitializers_CheckedChanged(object sender, EventArgs e)
    {
        GenerateCSTargetBraceSchemeString();
    }

    private void chkPadBracketContents_CheckedChanged(object sender, EventArgs e)
    {
        GenerateCSTargetBraceSchemeString();
    }

    private void chkUseSpacesAroundUnaryOperators_CheckedChanged(object sender, EventArgs e)
    {
        GenerateCSTargetBraceSchemeString();
    }

    private void chkCStyleTargetEnforceSpacesAroundBinaryOperators_CheckedChanged(object sender, EventArgs e)
    {
        GenerateCSTargetBraceSchemeString();
    }

    private void chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged(object sender, EventArgs e)
    {
        GenerateCSTargetBraceSchemeString();
    }

    private void chkCStyleTargetEnforceSpaceAfterCommentToken_CheckedChanged(object sender, EventArgs e)
    {
        GenerateCSTargetBraceSchemeString();
    }

    /// <summary>
    /// Reads the controls rather than Options, so the preview shows unsaved edits before OK is
    /// pressed.
    /// </summary>
    private void GenerateBraceSchemeString()
    {
        if (_SettingsInited)
            return;
        txtBracesScheme.Text = Options.CStyle.RenderBracesScheme(chkIndentBraces.Checked, optOpeningBracesOnSameLine.Checked, chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked, chkRemoveBracesForSingleStatementBlocks.Checked, chkRegardCommentsAsStatements.Checked);
    }

    /// <summary>
    /// Feeds the seven spacing checkboxes to RenderSpacingScheme, so any one of them changing
    /// rebuilds the whole preview.
    /// </summary>
    private void GenerateCSTargetBraceSchemeString()
    {
        if (_CStyleSettingsInited)
            return;
        txtSelectedScheme.Text = Options.CStyle.RenderSpacingScheme(
            chkPadParenthesisContents.Checked, chkPadBraceInitializers.Checked, chkPadBracketContents.Checked, chkUseSpacesAroundUnaryOperators.Checked,
            chkCStyleTargetEnforceSpacesAroundBinaryOperators.Checked,
            chkUseSpaceAfterKeywordsInControlFlow.Checked, chkCStyleTargetEnforceSpaceAfterCommentToken.Checked);
    }

    /// <summary>
    /// Passes the three parenthesis checkboxes even for VB, where they are hidden and keep their
    /// designer state.
    /// </summary>
    private void UpdateControlStructuresSchema()
    {
        if (_BreakControlStatementsSettingsInited)
            return;
        txtControlHeadersScheme.Text = Options.WhiteSpace.RenderControlStatementsScheme(chkBreakControlStatements.Checked, optLinesStartWithLogicalOps.Checked, chkControlStructuresFirstConditionOnNewLine.Checked, chkControlStructuresClosingParenthesisOnNewLine.Checked, chkControlStructuresIndentClosingParenthesis.Checked, (int)numControlStructuresMinimumConditions.Value, (int)numControlStructuresMinimumLineLength.Value);
    }

    /// <summary>
    /// Combines the four declaration checkboxes, the minimum parameter count and the per-line
    /// character limit into the preview text.
    /// </summary>
    private void UpdateMethodDeclarationsSchema()
    {
        if (_BreakMethodDeclarationSettingsInited)
            return;
        txtMethodDeclarationsScheme.Text = Options.WhiteSpace.RenderMethodDeclarationsScheme(chkBreakMethodDeclarations.Checked, chkMethodDeclarationsFirstItemOnNewLine.Checked, chkMethodDeclarationsClosingParenthesisOnNewLine.Checked, chkMethodDeclarationsIndentClosingParenthesis.Checked, (int)numMethodDeclarationsMinimumItems.Value, (int)numMaximumNumberOfParameterCharactersPerLine.Value);
    }

    /// <summary>
    /// Renders the method call preview from the matching call controls, with the same argument
    /// order as the declaration preview.
    /// </summary>
    private void UpdateMethodCallsSchema()
    {
        if (_BreakMethodCallSettingsInited)
            return;
        txtMethodCallsScheme.Text = Options.WhiteSpace.RenderMethodCallsScheme(chkBreakMethodCalls.Checked, chkMethodCallsFirstItemOnNewLine.Checked, chkMethodCallsClosingParenthesisOnNewLine.Checked, chkMethodCallsIndentClosingParenthesis.Checked, (int)numMethodCallsMinimumItems.Value, (int)numMaximumNumberOfArgumentCharactersPerLine.Value);
    }

    /// <summary>
    /// Only three inputs drive this preview: the master box, the operator position and the minimum
    /// line length.
    /// </summary>
    private void UpdateStringConcatenationSchema()
    {
        if (_BreakStringLiteralConcatenationSettingsInited)
            return;
        txtStringConcatenationSchema.Text = Options.WhiteSpace.RenderStringConcatenationScheme(chkBreakStringLiteralConcatenation.Checked, optLinesStartWithConcatenationOperator.Checked, (int)numStringConcatenationMinimumLineLength.Value);
    }

    /// <summary>
    /// Only toggles Enabled; checked states and values stay, so turning the master box back on
    /// restores the earlier choices, and cmdOK_Click saves them either way. It enables the indent
    /// checkbox unconditionally, which the caller corrects afterwards.
    /// </summary>
    private void SetEnableStatusOfControlStructuresOptions(bool  enabled)
    {
        txtControlHeadersScheme.Enabled = enabled;
        optLinesEndWithLogicalOps.Enabled = enabled;
        optLinesStartWithLogicalOps.Enabled = enabled;
        chkControlStructuresFirstConditionOnNewLine.Enabled = enabled;
        chkControlStructuresClosingParenthesisOnNewLine.Enabled = enabled;
        chkControlStructuresIndentClosingParenthesis.Enabled = enabled;
        lblControlStructuresMinimumConditions.Enabled = enabled;
        numControlStructuresMinimumConditions.Enabled = enabled;
        lblControlStructuresMinimumLineLength.Enabled = enabled;
        numControlStructuresMinimumLineLength.Enabled = enabled;
        optControlStructuresBothConditions.Enabled = enabled;
        optControlStructuresEitherCondition.Enabled = enabled;
    }

    /// <summary>
    /// Same as the control statements version for the declaration page. The indent box it enables
    /// is narrowed again by chkBreakMethodDeclarations_CheckedChanged.
    /// </summary>
    private void SetEnableStatusOfMethodDeclarationOptions(bool  enabled)
    {
        txtMethodDeclarationsScheme.Enabled = enabled;
        chkMethodDeclarationsFirstItemOnNewLine.Enabled = enabled;
        chkMethodDeclarationsClosingParenthesisOnNewLine.Enabled = enabled;
        chkMethodDeclarationsIndentClosingParenthesis.Enabled = enabled;
        lblMaximumParameterCharacters.Enabled = enabled;
        numMaximumNumberOfParameterCharactersPerLine.Enabled = enabled;
        lblMethodDeclarationsMinimumItems.Enabled = enabled;
        numMethodDeclarationsMinimumItems.Enabled = enabled;
    }

    /// <summary>
    /// Same for the method call page; chkBreakMethodCalls_CheckedChanged narrows the indent box
    /// afterwards.
    /// </summary>
    private void SetEnableStatusOfMethodCallsOptions(bool  enabled)
    {
        txtMethodCallsScheme.Enabled = enabled;
        chkMethodCallsFirstItemOnNewLine.Enabled = enabled;
        chkMethodCallsClosingParenthesisOnNewLine.Enabled = enabled;
        chkMethodCallsIndentClosingParenthesis.Enabled = enabled;
        lblMaximumArgumentCharacters.Enabled = enabled;
        numMaximumNumberOfArgumentCharactersPerLine.Enabled = enabled;
        lblMethodCallsMinimumItems.Enabled = enabled;
        numMethodCallsMinimumItems.Enabled = enabled;
    }

    /// <summary>
    /// Concatenation has no dependent checkbox, so its caller needs no follow-up.
    /// </summary>
    private void SetEnableStatusOfStringConcatenationOvptions(bool  enabled)
    {
        txtStringConcatenationSchema.Enabled = enabled;
        optLinesStartWithConcatenationOperator.Enabled = enabled;
        optLinesEndWithConcatenationOperator.Enabled = enabled;
        lblStringConcatenationMinimumLineLength.Enabled = enabled;
        numStringConcatenationMinimumLineLength.Enabled = enabled;
    }

    /// <summary>
    /// Turning breaking on resets the operator position to line starts every time. It then narrows
    /// the indent box back to the closing parenthesis box, since the blanket enable above turned it
    /// on. During construction this runs before the saved position is loaded.
    /// </summary>
    private void chkBreakControlStatements_CheckedChanged(object sender, EventArgs e)
    {
        SetEnableStatusOfControlStructuresOptions(chkBreakControlStatements.Checked);
        if (chkBreakControlStatements.Checked)
        {
            optLinesStartWithLogicalOps.Checked = true;
            chkControlStructuresIndentClosingParenthesis.Enabled = chkControlStructuresClosingParenthesisOnNewLine.Checked;
        }
        UpdateControlStructuresSchema();
    }

    private void chkControlStructuresFirstConditionOnNewLine_CheckedChanged(object sender, EventArgs e)
    {
        UpdateControlStructuresSchema();
    }

    /// <summary>
    /// The indent option only matters when the closing parenthesis gets its own line, so its
    /// Enabled state follows this box while its checked value is kept.
    /// </summary>
    private void chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged(object sender, EventArgs e)
    {
        chkControlStructuresIndentClosingParenthesis.Enabled = chkControlStructuresClosingParenthesisOnNewLine.Checked;
        UpdateControlStructuresSchema();
    }

    /// <summary>
    /// optLinesEndWithLogicalOps has no handler. This one fires on both transitions of the pair, so
    /// either choice refreshes the preview.
    /// </summary>
    private void optLinesStartWithLogicalOps_CheckedChanged(object sender, EventArgs e)
    {
        UpdateControlStructuresSchema();
    }

    private void chkControlStructuresIndentClosingParenthesis_CheckedChanged(object sender, EventArgs e)
    {
        UpdateControlStructuresSchema();
    }

    private void numControlStructuresMinimumConditions_ValueChanged(object sender, EventArgs e)
    {
        UpdateControlStructuresSchema();
    }

    private void numControlStructuresMinimumLineLength_ValueChanged(object sender, EventArgs e)
    {
        UpdateControlStructuresSchema();
    }

    /// <summary>
    /// Follows the same sequence as control statements, minus the forced radio choice, since this
    /// page has no radio buttons.
    /// </summary>
    private void chkBreakMethodDeclarations_CheckedChanged(object sender, EventArgs e)
    {
        SetEnableStatusOfMethodDeclarationOptions(chkBreakMethodDeclarations.Checked);
        if (chkBreakMethodDeclarations.Checked)
            chkMethodDeclarationsIndentClosingParenthesis.Enabled = chkMethodDeclarationsClosingParenthesisOnNewLine.Checked;
        UpdateMethodDeclarationsSchema();
    }

    private void chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged(object sender, EventArgs e)
    {
        UpdateMethodDeclarationsSchema();
    }

    /// <summary>
    /// Keeps the indent box usable only while the closing parenthesis goes on its own line, then
    /// refreshes the preview.
    /// </summary>
    private void chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged(object sender, EventArgs e)
    {
        chkMethodDeclarationsIndentClosingParenthesis.Enabled = chkMethodDeclarationsClosingParenthesisOnNewLine.Checked;
        UpdateMethodDeclarationsSchema();
    }

    private void chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged(object sender, EventArgs e)
    {
        UpdateMethodDeclarationsSchema();
    }

    private void numMaximumNumberOfParameterCharactersPerLine_ValueChanged(object sender, EventArgs e)
    {
        UpdateMethodDeclarationsSchema();
    }

    private void numMethodDeclarationsMinimumItems_ValueChanged(object sender, EventArgs e)
    {
        UpdateMethodDeclarationsSchema();
    }

    /// <summary>
    /// Mirrors chkBreakMethodDeclarations_CheckedChanged for the method call controls.
    /// </summary>
    private void chkBreakMethodCalls_CheckedChanged(object sender, EventArgs e)
    {
        SetEnableStatusOfMethodCallsOptions(chkBreakMethodCalls.Checked);
        if (chkBreakMethodCalls.Checked)
            chkMethodCallsIndentClosingParenthesis.Enabled = chkMethodCallsClosingParenthesisOnNewLine.Checked;
        UpdateMethodCallsSchema();
    }

    private void chkMethodCallsFirstItemOnNewLine_CheckedChanged(object sender, EventArgs e)
    {
        UpdateMethodCallsSchema();
    }

    /// <summary>
    /// Keeps the indent box usable only while the closing parenthesis goes on its own line, then
    /// refreshes the preview.
    /// </summary>
    private void chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged(object sender, EventArgs e)
    {
        chkMethodCallsIndentClosingParenthesis.Enabled = chkMethodCallsClosingParenthesisOnNewLine.Checked;
        UpdateMethodCallsSchema();
    }

    private void chkMethodCallsIndentClosingParenthesis_CheckedChanged(object sender, EventArgs e)
    {
        UpdateMethodCallsSchema();
    }

    private void numMaximumNumberOfArgumentCharactersPerLine_ValueChanged(object sender, EventArgs e)
    {
        UpdateMethodCallsSchema();
    }

    private void numMethodCallsMinimumItems_ValueChanged(object sender, EventArgs e)
    {
        UpdateMethodCallsSchema();
    }

    /// <summary>
    /// No checkbox here depends on another, so enabling the page is all this handler does before
    /// rendering.
    /// </summary>
    private void chkBreakStringLiteralConcatenation_CheckedChanged(object sender, EventArgs e)
    {
        SetEnableStatusOfStringConcatenationOvptions(chkBreakStringLiteralConcatenation.Checked);
        UpdateStringConcatenationSchema();
    }

    /// <summary>
    /// Both concatenation radio buttons are wired, so a switch raises two renders with the same
    /// inputs.
    /// </summary>
    private void optLinesStartWithConcatenationOperator_CheckedChanged(object sender, EventArgs e)
    {
        UpdateStringConcatenationSchema();
    }

    private void optLinesEndWithConcatenationOperator_CheckedChanged(object sender, EventArgs e)
    {
        UpdateStringConcatenationSchema();
    }

    private void numStringConcatenationMinimumLineLength_ValueChanged(object sender, EventArgs e)
    {
        UpdateStringConcatenationSchema();
    }

    /// <summary>
    /// components is disposed only on an explicit dispose and only when it was created; the base
    /// class then disposes the form itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds every page and lays it out in one suspended layout pass, designed at 120 DPI and
    /// scaled at run time. The constructor relies on several defaults set here: tabs, the \r\n line
    /// ending, both conditions, lines starting with logical operators and lines starting with the
    /// concatenation operator begin checked. The numeric ranges are 2..8 for tab size, 2..10 for
    /// minimum counts and 10..200 for lengths and character limits. Enter and Esc map to OK and
    /// Cancel through AcceptButton and CancelButton.
    /// </summary>
    private void InitializeComponent()
    {
        this.cmdCancel = new Button();
        this.cmdOK = new Button();
        this.tabMain = new TabControl();
        this.tabBraces = new TabPage();
        this.chkRegardCommentsAsStatements = new CheckBox();
        this.chkPlaceWhileOnSameLineAsClosingBrace = new CheckBox();
        this.chkPlaceElseAndCatchOnSameLineAsClosingBrace = new CheckBox();
        this.chkRemoveBracesForSingleStatementBlocks = new CheckBox();
        this.txtBracesScheme = new TextBox();
        this.chkIndentBraces = new CheckBox();
        this.optOpeningBracesOnSeparateLine = new RadioButton();
        this.optOpeningBracesOnSameLine = new RadioButton();
        this.tabIndentation = new TabPage();
        this.lblIndentType = new Label();
        this.optSpaces = new RadioButton();
        this.optTabs = new RadioButton();
        this.lblIndentLength = new Label();
        this.numTabSize = new NumericUpDown();
        this.tabCStyleTargetSpacing = new TabPage();
        this.chkCStyleTargetEnforceSpaceAfterCommentToken = new CheckBox();
        this.txtSelectedScheme = new TextBox();
        this.chkUseSpacesAroundUnaryOperators = new CheckBox();
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators = new CheckBox();
        this.chkUseSpaceAfterKeywordsInControlFlow = new CheckBox();
        this.chkPadBraceInitializers = new CheckBox();
        this.chkPadBracketContents = new CheckBox();
        this.chkPadParenthesisContents = new CheckBox();
        this.tabVBTargetSpacing = new TabPage();
        this.chkVBTargetUseGenerousLineSpacing = new CheckBox();
        this.chkVBTargetEnforceSpaceAfterCommentToken = new CheckBox();
        this.tabPythonTargetSpacing = new TabPage();
        this.chkPythonTargetEnforceSpacesAroundBinaryOperators = new CheckBox();
        this.chkPythonTargetEnforceSpaceAfterCommentToken = new CheckBox();
        this.tabLineEndings = new TabPage();
        this.label6 = new Label();
        this.optSlashN = new RadioButton();
        this.optSlashRSlashN = new RadioButton();
        this.tabPointers = new TabPage();
        this.label3 = new Label();
        this.optPointerCharsBeforeName = new RadioButton();
        this.optPointerCharsAfterType = new RadioButton();
        this.tabControlStatements = new TabPage();
        this.panControlStructures = new Panel();
        this.optControlStructuresEitherCondition = new RadioButton();
        this.optControlStructuresBothConditions = new RadioButton();
        this.lblControlStructuresMinimumLineLength = new Label();
        this.numControlStructuresMinimumLineLength = new NumericUpDown();
        this.chkControlStructuresFirstConditionOnNewLine = new CheckBox();
        this.txtControlHeadersScheme = new TextBox();
        this.lblControlStructuresMinimumConditions = new Label();
        this.numControlStructuresMinimumConditions = new NumericUpDown();
        this.chkControlStructuresIndentClosingParenthesis = new CheckBox();
        this.chkControlStructuresClosingParenthesisOnNewLine = new CheckBox();
        this.chkBreakControlStatements = new CheckBox();
        this.optLinesEndWithLogicalOps = new RadioButton();
        this.optLinesStartWithLogicalOps = new RadioButton();
        this.tabMethodDeclarations = new TabPage();
        this.lblMaximumParameterCharacters = new Label();
        this.numMaximumNumberOfParameterCharactersPerLine = new NumericUpDown();
        this.chkMethodDeclarationsFirstItemOnNewLine = new CheckBox();
        this.txtMethodDeclarationsScheme = new TextBox();
        this.lblMethodDeclarationsMinimumItems = new Label();
        this.numMethodDeclarationsMinimumItems = new NumericUpDown();
        this.chkMethodDeclarationsIndentClosingParenthesis = new CheckBox();
        this.chkMethodDeclarationsClosingParenthesisOnNewLine = new CheckBox();
        this.chkBreakMethodDeclarations = new CheckBox();
        this.tabMethodCalls = new TabPage();
        this.lblMaximumArgumentCharacters = new Label();
        this.numMaximumNumberOfArgumentCharactersPerLine = new NumericUpDown();
        this.chkMethodCallsFirstItemOnNewLine = new CheckBox();
        this.txtMethodCallsScheme = new TextBox();
        this.lblMethodCallsMinimumItems = new Label();
        this.numMethodCallsMinimumItems = new NumericUpDown();
        this.chkMethodCallsIndentClosingParenthesis = new CheckBox();
        this.chkMethodCallsClosingParenthesisOnNewLine = new CheckBox();
        this.chkBreakMethodCalls = new CheckBox();
        this.tabStringLiteralConcatenation = new TabPage();
        this.lblStringConcatenationMinimumLineLength = new Label();
        this.numStringConcatenationMinimumLineLength = new NumericUpDown();
        this.txtStringConcatenationSchema = new TextBox();
        this.chkBreakStringLiteralConcatenation = new CheckBox();
        this.optLinesEndWithConcatenationOperator = new RadioButton();
        this.optLinesStartWithConcatenationOperator = new RadioButton();
        this.tabLINQ = new TabPage();
        this.chkStartLINQQueriesOnNewLine = new CheckBox();
        this.chkBreakLINQQueriesOnKeywords = new CheckBox();
        this.tabMain.SuspendLayout();
        this.tabBraces.SuspendLayout();
        this.tabIndentation.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.numTabSize).BeginInit();
        this.tabCStyleTargetSpacing.SuspendLayout();
        this.tabVBTargetSpacing.SuspendLayout();
        this.tabPythonTargetSpacing.SuspendLayout();
        this.tabLineEndings.SuspendLayout();
        this.tabPointers.SuspendLayout();
        this.tabControlStatements.SuspendLayout();
        this.panControlStructures.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumLineLength).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumConditions).BeginInit();
        this.tabMethodDeclarations.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.numMaximumNumberOfParameterCharactersPerLine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numMethodDeclarationsMinimumItems).BeginInit();
        this.tabMethodCalls.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.numMaximumNumberOfArgumentCharactersPerLine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numMethodCallsMinimumItems).BeginInit();
        this.tabStringLiteralConcatenation.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.numStringConcatenationMinimumLineLength).BeginInit();
        this.tabLINQ.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = DialogResult.Cancel;
        this.cmdCancel.Location = new Point(761, 302);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new Size(100, 32);
        this.cmdCancel.TabIndex = 8;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
        // 
        // cmdOK
        // 
        this.cmdOK.Location = new Point(656, 302);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new Size(100, 32);
        this.cmdOK.TabIndex = 7;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
        // 
        // tabMain
        // 
        this.tabMain.Appearance = TabAppearance.FlatButtons;
        this.tabMain.Controls.Add(this.tabBraces);
        this.tabMain.Controls.Add(this.tabIndentation);
        this.tabMain.Controls.Add(this.tabCStyleTargetSpacing);
        this.tabMain.Controls.Add(this.tabVBTargetSpacing);
        this.tabMain.Controls.Add(this.tabPythonTargetSpacing);
        this.tabMain.Controls.Add(this.tabLineEndings);
        this.tabMain.Controls.Add(this.tabPointers);
        this.tabMain.Controls.Add(this.tabControlStatements);
        this.tabMain.Controls.Add(this.tabMethodDeclarations);
        this.tabMain.Controls.Add(this.tabMethodCalls);
        this.tabMain.Controls.Add(this.tabStringLiteralConcatenation);
        this.tabMain.Controls.Add(this.tabLINQ);
        this.tabMain.Location = new Point(12, 12);
        this.tabMain.Name = "tabMain";
        this.tabMain.SelectedIndex = 0;
        this.tabMain.Size = new Size(853, 283);
        this.tabMain.TabIndex = 9;
        // 
        // tabBraces
        // 
        this.tabBraces.BackColor = SystemColors.Window;
        this.tabBraces.BorderStyle = BorderStyle.FixedSingle;
        this.tabBraces.Controls.Add(this.chkRegardCommentsAsStatements);
        this.tabBraces.Controls.Add(this.chkPlaceWhileOnSameLineAsClosingBrace);
        this.tabBraces.Controls.Add(this.chkPlaceElseAndCatchOnSameLineAsClosingBrace);
        this.tabBraces.Controls.Add(this.chkRemoveBracesForSingleStatementBlocks);
        this.tabBraces.Controls.Add(this.txtBracesScheme);
        this.tabBraces.Controls.Add(this.chkIndentBraces);
        this.tabBraces.Controls.Add(this.optOpeningBracesOnSeparateLine);
        this.tabBraces.Controls.Add(this.optOpeningBracesOnSameLine);
        this.tabBraces.Location = new Point(4, 28);
        this.tabBraces.Name = "tabBraces";
        this.tabBraces.Padding = new Padding(3);
        this.tabBraces.Size = new Size(845, 251);
        this.tabBraces.TabIndex = 0;
        this.tabBraces.Text = "Braces";
        // 
        // chkRegardCommentsAsStatements
        // 
        this.chkRegardCommentsAsStatements.Location = new Point(42, 204);
        this.chkRegardCommentsAsStatements.Name = "chkRegardCommentsAsStatements";
        this.chkRegardCommentsAsStatements.Size = new Size(413, 24);
        this.chkRegardCommentsAsStatements.TabIndex = 15;
        this.chkRegardCommentsAsStatements.Text = "Regard a comment as a statement";
        this.chkRegardCommentsAsStatements.UseVisualStyleBackColor = true;
        // 
        // chkPlaceWhileOnSameLineAsClosingBrace
        // 
        this.chkPlaceWhileOnSameLineAsClosingBrace.Location = new Point(12, 154);
        this.chkPlaceWhileOnSameLineAsClosingBrace.Name = "chkPlaceWhileOnSameLineAsClosingBrace";
        this.chkPlaceWhileOnSameLineAsClosingBrace.Size = new Size(548, 24);
        this.chkPlaceWhileOnSameLineAsClosingBrace.TabIndex = 13;
        this.chkPlaceWhileOnSameLineAsClosingBrace.Text = "Place 'while' on the closing brace line of do-while blocks";
        this.chkPlaceWhileOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
        // 
        // chkPlaceElseAndCatchOnSameLineAsClosingBrace
        // 
        this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Location = new Point(12, 129);
        this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Name = "chkPlaceElseAndCatchOnSameLineAsClosingBrace";
        this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Size = new Size(538, 24);
        this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.TabIndex = 12;
        this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Text = "Place else/catch/finally on the prior closing brace line";
        this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
        // 
        // chkRemoveBracesForSingleStatementBlocks
        // 
        this.chkRemoveBracesForSingleStatementBlocks.Location = new Point(12, 179);
        this.chkRemoveBracesForSingleStatementBlocks.Name = "chkRemoveBracesForSingleStatementBlocks";
        this.chkRemoveBracesForSingleStatementBlocks.Size = new Size(443, 24);
        this.chkRemoveBracesForSingleStatementBlocks.TabIndex = 14;
        this.chkRemoveBracesForSingleStatementBlocks.Text = "Remove braces for single statement blocks";
        this.chkRemoveBracesForSingleStatementBlocks.UseVisualStyleBackColor = true;
        // 
        // txtBracesScheme
        // 
        this.txtBracesScheme.BackColor = SystemColors.Window;
        this.txtBracesScheme.Font = new Font("Consolas", 9f);
        this.txtBracesScheme.Location = new Point(543, 12);
        this.txtBracesScheme.Multiline = true;
        this.txtBracesScheme.Name = "txtBracesScheme";
        this.txtBracesScheme.ReadOnly = true;
        this.txtBracesScheme.Size = new Size(290, 111);
        this.txtBracesScheme.TabIndex = 16;
        // 
        // chkIndentBraces
        // 
        this.chkIndentBraces.Location = new Point(12, 104);
        this.chkIndentBraces.Name = "chkIndentBraces";
        this.chkIndentBraces.Size = new Size(223, 24);
        this.chkIndentBraces.TabIndex = 11;
        this.chkIndentBraces.Text = "Indent braces";
        this.chkIndentBraces.UseVisualStyleBackColor = true;
        // 
        // optOpeningBracesOnSeparateLine
        // 
        this.optOpeningBracesOnSeparateLine.Location = new Point(12, 12);
        this.optOpeningBracesOnSeparateLine.Name = "optOpeningBracesOnSeparateLine";
        this.optOpeningBracesOnSeparateLine.Size = new Size(285, 24);
        this.optOpeningBracesOnSeparateLine.TabIndex = 9;
        this.optOpeningBracesOnSeparateLine.Text = "Open brace on next line";
        this.optOpeningBracesOnSeparateLine.UseVisualStyleBackColor = true;
        // 
        // optOpeningBracesOnSameLine
        // 
        this.optOpeningBracesOnSameLine.Location = new Point(12, 37);
        this.optOpeningBracesOnSameLine.Name = "optOpeningBracesOnSameLine";
        this.optOpeningBracesOnSameLine.Size = new Size(307, 24);
        this.optOpeningBracesOnSameLine.TabIndex = 10;
        this.optOpeningBracesOnSameLine.Text = "Open brace on same line";
        this.optOpeningBracesOnSameLine.UseVisualStyleBackColor = true;
        // 
        // tabIndentation
        // 
        this.tabIndentation.BackColor = SystemColors.Window;
        this.tabIndentation.BorderStyle = BorderStyle.FixedSingle;
        this.tabIndentation.Controls.Add(this.lblIndentType);
        this.tabIndentation.Controls.Add(this.optSpaces);
        this.tabIndentation.Controls.Add(this.optTabs);
        this.tabIndentation.Controls.Add(this.lblIndentLength);
        this.tabIndentation.Controls.Add(this.numTabSize);
        this.tabIndentation.Location = new Point(4, 28);
        this.tabIndentation.Name = "tabIndentation";
        this.tabIndentation.Padding = new Padding(3);
        this.tabIndentation.Size = new Size(845, 251);
        this.tabIndentation.TabIndex = 1;
        this.tabIndentation.Text = "Indentation";
        // 
        // lblIndentType
        // 
        this.lblIndentType.Location = new Point(12, 12);
        this.lblIndentType.Name = "lblIndentType";
        this.lblIndentType.Size = new Size(323, 20);
        this.lblIndentType.TabIndex = 5;
        this.lblIndentType.Text = "Preferred type of indentation";
        // 
        // optSpaces
        // 
        this.optSpaces.Location = new Point(437, 10);
        this.optSpaces.Name = "optSpaces";
        this.optSpaces.Size = new Size(110, 24);
        this.optSpaces.TabIndex = 7;
        this.optSpaces.Text = "Spaces";
        this.optSpaces.UseVisualStyleBackColor = true;
        // 
        // optTabs
        // 
        this.optTabs.Checked = true;
        this.optTabs.Location = new Point(344, 10);
        this.optTabs.Name = "optTabs";
        this.optTabs.Size = new Size(87, 24);
        this.optTabs.TabIndex = 6;
        this.optTabs.TabStop = true;
        this.optTabs.Text = "Tabs";
        this.optTabs.UseVisualStyleBackColor = true;
        this.optTabs.CheckedChanged += new EventHandler(this.optTabsOrSpaces_CheckedChanged);
        // 
        // lblIndentLength
        // 
        this.lblIndentLength.Location = new Point(12, 46);
        this.lblIndentLength.Name = "lblIndentLength";
        this.lblIndentLength.Size = new Size(323, 20);
        this.lblIndentLength.TabIndex = 8;
        this.lblIndentLength.Text = "<set at runtime>";
        // 
        // numTabSize
        // 
        this.numTabSize.Location = new Point(344, 43);
        this.numTabSize.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
        this.numTabSize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.numTabSize.Name = "numTabSize";
        this.numTabSize.Size = new Size(44, 22);
        this.numTabSize.TabIndex = 9;
        this.numTabSize.Value = new decimal(new int[] { 4, 0, 0, 0 });
        // 
        // tabCStyleTargetSpacing
        // 
        this.tabCStyleTargetSpacing.BackColor = SystemColors.Window;
        this.tabCStyleTargetSpacing.BorderStyle = BorderStyle.FixedSingle;
        this.tabCStyleTargetSpacing.Controls.Add(this.chkCStyleTargetEnforceSpaceAfterCommentToken);
        this.tabCStyleTargetSpacing.Controls.Add(this.txtSelectedScheme);
        this.tabCStyleTargetSpacing.Controls.Add(this.chkUseSpacesAroundUnaryOperators);
        this.tabCStyleTargetSpacing.Controls.Add(this.chkCStyleTargetEnforceSpacesAroundBinaryOperators);
        this.tabCStyleTargetSpacing.Controls.Add(this.chkUseSpaceAfterKeywordsInControlFlow);
        this.tabCStyleTargetSpacing.Controls.Add(this.chkPadBraceInitializers);
        this.tabCStyleTargetSpacing.Controls.Add(this.chkPadBracketContents);
        this.tabCStyleTargetSpacing.Controls.Add(this.chkPadParenthesisContents);
        this.tabCStyleTargetSpacing.Location = new Point(4, 28);
        this.tabCStyleTargetSpacing.Name = "tabCStyleTargetSpacing";
        this.tabCStyleTargetSpacing.Size = new Size(845, 251);
        this.tabCStyleTargetSpacing.TabIndex = 2;
        this.tabCStyleTargetSpacing.Text = "Spacing";
        // 
        // chkCStyleTargetEnforceSpaceAfterCommentToken
        // 
        this.chkCStyleTargetEnforceSpaceAfterCommentToken.Location = new Point(12, 137);
        this.chkCStyleTargetEnforceSpaceAfterCommentToken.Name = "chkCStyleTargetEnforceSpaceAfterCommentToken";
        this.chkCStyleTargetEnforceSpaceAfterCommentToken.Size = new Size(432, 24);
        this.chkCStyleTargetEnforceSpaceAfterCommentToken.TabIndex = 12;
        this.chkCStyleTargetEnforceSpaceAfterCommentToken.Text = "Enforce space after comment token";
        this.chkCStyleTargetEnforceSpaceAfterCommentToken.UseVisualStyleBackColor = true;
        this.chkCStyleTargetEnforceSpaceAfterCommentToken.CheckedChanged += new EventHandler(this.chkCStyleTargetEnforceSpaceAfterCommentToken_CheckedChanged);
        // 
        // txtSelectedScheme
        // 
        this.txtSelectedScheme.BackColor = SystemColors.Window;
        this.txtSelectedScheme.Font = new Font("Consolas", 9f);
        this.txtSelectedScheme.Location = new Point(472, 12);
        this.txtSelectedScheme.Multiline = true;
        this.txtSelectedScheme.Name = "txtSelectedScheme";
        this.txtSelectedScheme.ReadOnly = true;
        this.txtSelectedScheme.Size = new Size(361, 124);
        this.txtSelectedScheme.TabIndex = 15;
        // 
        // chkUseSpacesAroundUnaryOperators
        // 
        this.chkUseSpacesAroundUnaryOperators.Location = new Point(12, 87);
        this.chkUseSpacesAroundUnaryOperators.Name = "chkUseSpacesAroundUnaryOperators";
        this.chkUseSpacesAroundUnaryOperators.Size = new Size(432, 24);
        this.chkUseSpacesAroundUnaryOperators.TabIndex = 10;
        this.chkUseSpacesAroundUnaryOperators.Text = "Use spaces around unary operators";
        this.chkUseSpacesAroundUnaryOperators.UseVisualStyleBackColor = true;
        this.chkUseSpacesAroundUnaryOperators.CheckedChanged += new EventHandler(this.chkUseSpacesAroundUnaryOperators_CheckedChanged);
        // 
        // chkCStyleTargetEnforceSpacesAroundBinaryOperators
        // 
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.Location = new Point(12, 162);
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.Name = "chkCStyleTargetEnforceSpacesAroundBinaryOperators";
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.Size = new Size(440, 24);
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.TabIndex = 13;
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.Text = "Enforce spaces around binary operators";
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.UseVisualStyleBackColor = true;
        this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.CheckedChanged += new EventHandler(this.chkCStyleTargetEnforceSpacesAroundBinaryOperators_CheckedChanged);
        // 
        // chkUseSpaceAfterKeywordsInControlFlow
        // 
        this.chkUseSpaceAfterKeywordsInControlFlow.Location = new Point(12, 112);
        this.chkUseSpaceAfterKeywordsInControlFlow.Name = "chkUseSpaceAfterKeywordsInControlFlow";
        this.chkUseSpaceAfterKeywordsInControlFlow.Size = new Size(432, 24);
        this.chkUseSpaceAfterKeywordsInControlFlow.TabIndex = 11;
        this.chkUseSpaceAfterKeywordsInControlFlow.Text = "Use space after control flow keywords";
        this.chkUseSpaceAfterKeywordsInControlFlow.UseVisualStyleBackColor = true;
        this.chkUseSpaceAfterKeywordsInControlFlow.CheckedChanged += new EventHandler(this.chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged);
        // 
        // chkPadBraceInitializers
        // 
        this.chkPadBraceInitializers.Location = new Point(12, 37);
        this.chkPadBraceInitializers.Name = "chkPadBraceInitializers";
        this.chkPadBraceInitializers.Size = new Size(432, 24);
        this.chkPadBraceInitializers.TabIndex = 8;
        this.chkPadBraceInitializers.Text = "Pad brace initializers with spaces";
        this.chkPadBraceInitializers.UseVisualStyleBackColor = true;
        this.chkPadBraceInitializers.CheckedChanged += new EventHandler(this.chkPadBraceInitializers_CheckedChanged);
        // 
        // chkPadBracketContents
        // 
        this.chkPadBracketContents.Location = new Point(12, 62);
        this.chkPadBracketContents.Name = "chkPadBracketContents";
        this.chkPadBracketContents.Size = new Size(432, 24);
        this.chkPadBracketContents.TabIndex = 9;
        this.chkPadBracketContents.Text = "Pad bracket contents with spaces";
        this.chkPadBracketContents.UseVisualStyleBackColor = true;
        this.chkPadBracketContents.CheckedChanged += new EventHandler(this.chkPadBracketContents_CheckedChanged);
        // 
        // chkPadParenthesisContents
        // 
        this.chkPadParenthesisContents.Location = new Point(12, 12);
        this.chkPadParenthesisContents.Name = "chkPadParenthesisContents";
        this.chkPadParenthesisContents.Size = new Size(432, 24);
        this.chkPadParenthesisContents.TabIndex = 7;
        this.chkPadParenthesisContents.Text = "Pad parenthesis contents with spaces";
        this.chkPadParenthesisContents.UseVisualStyleBackColor = true;
        this.chkPadParenthesisContents.CheckedChanged += new EventHandler(this.chkPadParenthesisContents_CheckedChanged);
        // 
        // tabVBTargetSpacing
        // 
        this.tabVBTargetSpacing.BackColor = SystemColors.Window;
        this.tabVBTargetSpacing.BorderStyle = BorderStyle.FixedSingle;
        this.tabVBTargetSpacing.Controls.Add(this.chkVBTargetUseGenerousLineSpacing);
        this.tabVBTargetSpacing.Controls.Add(this.chkVBTargetEnforceSpaceAfterCommentToken);
        this.tabVBTargetSpacing.Location = new Point(4, 28);
        this.tabVBTargetSpacing.Name = "tabVBTargetSpacing";
        this.tabVBTargetSpacing.Size = new Size(845, 251);
        this.tabVBTargetSpacing.TabIndex = 14;
        this.tabVBTargetSpacing.Text = "Spacing";
        // 
        // chkVBTargetUseGenerousLineSpacing
        // 
        this.chkVBTargetUseGenerousLineSpacing.Location = new Point(12, 37);
        this.chkVBTargetUseGenerousLineSpacing.Name = "chkVBTargetUseGenerousLineSpacing";
        this.chkVBTargetUseGenerousLineSpacing.Size = new Size(322, 24);
        this.chkVBTargetUseGenerousLineSpacing.TabIndex = 1;
        this.chkVBTargetUseGenerousLineSpacing.Text = "Use generous line spacing";
        this.chkVBTargetUseGenerousLineSpacing.UseVisualStyleBackColor = true;
        // 
        // chkVBTargetEnforceSpaceAfterCommentToken
        // 
        this.chkVBTargetEnforceSpaceAfterCommentToken.Location = new Point(12, 12);
        this.chkVBTargetEnforceSpaceAfterCommentToken.Name = "chkVBTargetEnforceSpaceAfterCommentToken";
        this.chkVBTargetEnforceSpaceAfterCommentToken.Size = new Size(381, 24);
        this.chkVBTargetEnforceSpaceAfterCommentToken.TabIndex = 0;
        this.chkVBTargetEnforceSpaceAfterCommentToken.Text = "Enforce space after comment token";
        this.chkVBTargetEnforceSpaceAfterCommentToken.UseVisualStyleBackColor = true;
        // 
        // tabPythonTargetSpacing
        // 
        this.tabPythonTargetSpacing.BackColor = SystemColors.Window;
        this.tabPythonTargetSpacing.BorderStyle = BorderStyle.FixedSingle;
        this.tabPythonTargetSpacing.Controls.Add(this.chkPythonTargetEnforceSpacesAroundBinaryOperators);
        this.tabPythonTargetSpacing.Controls.Add(this.chkPythonTargetEnforceSpaceAfterCommentToken);
        this.tabPythonTargetSpacing.Location = new Point(4, 28);
        this.tabPythonTargetSpacing.Name = "tabPythonTargetSpacing";
        this.tabPythonTargetSpacing.Size = new Size(845, 251);
        this.tabPythonTargetSpacing.TabIndex = 15;
        this.tabPythonTargetSpacing.Text = "Spacing";
        // 
        // chkPythonTargetEnforceSpacesAroundBinaryOperators
        // 
        this.chkPythonTargetEnforceSpacesAroundBinaryOperators.Location = new Point(12, 37);
        this.chkPythonTargetEnforceSpacesAroundBinaryOperators.Name = "chkPythonTargetEnforceSpacesAroundBinaryOperators";
        this.chkPythonTargetEnforceSpacesAroundBinaryOperators.Size = new Size(424, 24);
        this.chkPythonTargetEnforceSpacesAroundBinaryOperators.TabIndex = 1;
        this.chkPythonTargetEnforceSpacesAroundBinaryOperators.Text = "Enforce spaces around binary operators";
        this.chkPythonTargetEnforceSpacesAroundBinaryOperators.UseVisualStyleBackColor = true;
        // 
        // chkPythonTargetEnforceSpaceAfterCommentToken
        // 
        this.chkPythonTargetEnforceSpaceAfterCommentToken.Location = new Point(12, 12);
        this.chkPythonTargetEnforceSpaceAfterCommentToken.Name = "chkPythonTargetEnforceSpaceAfterCommentToken";
        this.chkPythonTargetEnforceSpaceAfterCommentToken.Size = new Size(381, 24);
        this.chkPythonTargetEnforceSpaceAfterCommentToken.TabIndex = 0;
        this.chkPythonTargetEnforceSpaceAfterCommentToken.Text = "Enforce space after comment token";
        this.chkPythonTargetEnforceSpaceAfterCommentToken.UseVisualStyleBackColor = true;
        // 
        // tabLineEndings
        // 
        this.tabLineEndings.BackColor = SystemColors.Window;
        this.tabLineEndings.BorderStyle = BorderStyle.FixedSingle;
        this.tabLineEndings.Controls.Add(this.label6);
        this.tabLineEndings.Controls.Add(this.optSlashN);
        this.tabLineEndings.Controls.Add(this.optSlashRSlashN);
        this.tabLineEndings.Location = new Point(4, 28);
        this.tabLineEndings.Name = "tabLineEndings";
        this.tabLineEndings.Size = new Size(845, 251);
        this.tabLineEndings.TabIndex = 4;
        this.tabLineEndings.Text = "Line Endings";
        // 
        // label6
        // 
        this.label6.Location = new Point(12, 12);
        this.label6.Name = "label6";
        this.label6.Size = new Size(251, 20);
        this.label6.TabIndex = 0;
        this.label6.Text = "Output lines separated by";
        // 
        // optSlashN
        // 
        this.optSlashN.Location = new Point(364, 10);
        this.optSlashN.Name = "optSlashN";
        this.optSlashN.Size = new Size(73, 24);
        this.optSlashN.TabIndex = 2;
        this.optSlashN.Text = "\\n";
        this.optSlashN.UseVisualStyleBackColor = true;
        // 
        // optSlashRSlashN
        // 
        this.optSlashRSlashN.Checked = true;
        this.optSlashRSlashN.Location = new Point(271, 10);
        this.optSlashRSlashN.Name = "optSlashRSlashN";
        this.optSlashRSlashN.Size = new Size(80, 24);
        this.optSlashRSlashN.TabIndex = 1;
        this.optSlashRSlashN.TabStop = true;
        this.optSlashRSlashN.Text = "\\r\\n";
        this.optSlashRSlashN.UseVisualStyleBackColor = true;
        // 
        // tabPointers
        // 
        this.tabPointers.BackColor = SystemColors.Window;
        this.tabPointers.BorderStyle = BorderStyle.FixedSingle;
        this.tabPointers.Controls.Add(this.label3);
        this.tabPointers.Controls.Add(this.optPointerCharsBeforeName);
        this.tabPointers.Controls.Add(this.optPointerCharsAfterType);
        this.tabPointers.Location = new Point(4, 28);
        this.tabPointers.Name = "tabPointers";
        this.tabPointers.Size = new Size(845, 251);
        this.tabPointers.TabIndex = 5;
        this.tabPointers.Text = "Pointers";
        // 
        // label3
        // 
        this.label3.Location = new Point(12, 12);
        this.label3.Name = "label3";
        this.label3.Size = new Size(318, 20);
        this.label3.TabIndex = 3;
        this.label3.Text = "Placement of pointer symbol";
        // 
        // optPointerCharsBeforeName
        // 
        this.optPointerCharsBeforeName.Location = new Point(42, 42);
        this.optPointerCharsBeforeName.Name = "optPointerCharsBeforeName";
        this.optPointerCharsBeforeName.Size = new Size(434, 24);
        this.optPointerCharsBeforeName.TabIndex = 4;
        this.optPointerCharsBeforeName.Text = "Immediately before name (e.g., Foo *myFoo)";
        this.optPointerCharsBeforeName.UseVisualStyleBackColor = true;
        // 
        // optPointerCharsAfterType
        // 
        this.optPointerCharsAfterType.Location = new Point(42, 67);
        this.optPointerCharsAfterType.Name = "optPointerCharsAfterType";
        this.optPointerCharsAfterType.Size = new Size(434, 24);
        this.optPointerCharsAfterType.TabIndex = 5;
        this.optPointerCharsAfterType.Text = "Immediately after type (e.g., Foo* myFoo)";
        this.optPointerCharsAfterType.UseVisualStyleBackColor = true;
        // 
        // tabControlStatements
        // 
        this.tabControlStatements.BackColor = SystemColors.Window;
        this.tabControlStatements.BorderStyle = BorderStyle.FixedSingle;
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
        this.tabControlStatements.Location = new Point(4, 28);
        this.tabControlStatements.Name = "tabControlStatements";
        this.tabControlStatements.Size = new Size(845, 251);
        this.tabControlStatements.TabIndex = 9;
        this.tabControlStatements.Text = "Control Statements";
        // 
        // panControlStructures
        // 
        this.panControlStructures.Controls.Add(this.optControlStructuresEitherCondition);
        this.panControlStructures.Controls.Add(this.optControlStructuresBothConditions);
        this.panControlStructures.Location = new Point(580, 170);
        this.panControlStructures.Name = "panControlStructures";
        this.panControlStructures.Size = new Size(255, 64);
        this.panControlStructures.TabIndex = 59;
        // 
        // optControlStructuresEitherCondition
        // 
        this.optControlStructuresEitherCondition.Location = new Point(12, 34);
        this.optControlStructuresEitherCondition.Name = "optControlStructuresEitherCondition";
        this.optControlStructuresEitherCondition.Size = new Size(240, 24);
        this.optControlStructuresEitherCondition.TabIndex = 1;
        this.optControlStructuresEitherCondition.Text = "Require either condition";
        this.optControlStructuresEitherCondition.UseVisualStyleBackColor = true;
        // 
        // optControlStructuresBothConditions
        // 
        this.optControlStructuresBothConditions.Checked = true;
        this.optControlStructuresBothConditions.Location = new Point(12, 9);
        this.optControlStructuresBothConditions.Name = "optControlStructuresBothConditions";
        this.optControlStructuresBothConditions.Size = new Size(240, 24);
        this.optControlStructuresBothConditions.TabIndex = 0;
        this.optControlStructuresBothConditions.TabStop = true;
        this.optControlStructuresBothConditions.Text = "Require both conditions";
        this.optControlStructuresBothConditions.UseVisualStyleBackColor = true;
        // 
        // lblControlStructuresMinimumLineLength
        // 
        this.lblControlStructuresMinimumLineLength.Location = new Point(38, 212);
        this.lblControlStructuresMinimumLineLength.Name = "lblControlStructuresMinimumLineLength";
        this.lblControlStructuresMinimumLineLength.Size = new Size(485, 20);
        this.lblControlStructuresMinimumLineLength.TabIndex = 56;
        this.lblControlStructuresMinimumLineLength.Text = "Minimum line length in characters for option to take effect";
        // 
        // numControlStructuresMinimumLineLength
        // 
        this.numControlStructuresMinimumLineLength.Increment = new decimal(new int[] { 10, 0, 0, 0 });
        this.numControlStructuresMinimumLineLength.Location = new Point(529, 209);
        this.numControlStructuresMinimumLineLength.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
        this.numControlStructuresMinimumLineLength.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numControlStructuresMinimumLineLength.Name = "numControlStructuresMinimumLineLength";
        this.numControlStructuresMinimumLineLength.Size = new Size(44, 22);
        this.numControlStructuresMinimumLineLength.TabIndex = 57;
        this.numControlStructuresMinimumLineLength.Value = new decimal(new int[] { 40, 0, 0, 0 });
        this.numControlStructuresMinimumLineLength.ValueChanged += new EventHandler(this.numControlStructuresMinimumLineLength_ValueChanged);
        // 
        // chkControlStructuresFirstConditionOnNewLine
        // 
        this.chkControlStructuresFirstConditionOnNewLine.Location = new Point(42, 98);
        this.chkControlStructuresFirstConditionOnNewLine.Name = "chkControlStructuresFirstConditionOnNewLine";
        this.chkControlStructuresFirstConditionOnNewLine.Size = new Size(314, 24);
        this.chkControlStructuresFirstConditionOnNewLine.TabIndex = 51;
        this.chkControlStructuresFirstConditionOnNewLine.Text = "First condition on new line";
        this.chkControlStructuresFirstConditionOnNewLine.UseVisualStyleBackColor = true;
        this.chkControlStructuresFirstConditionOnNewLine.CheckedChanged += new EventHandler(this.chkControlStructuresFirstConditionOnNewLine_CheckedChanged);
        // 
        // txtControlHeadersScheme
        // 
        this.txtControlHeadersScheme.BackColor = SystemColors.Window;
        this.txtControlHeadersScheme.Font = new Font("Consolas", 9f);
        this.txtControlHeadersScheme.Location = new Point(459, 12);
        this.txtControlHeadersScheme.Multiline = true;
        this.txtControlHeadersScheme.Name = "txtControlHeadersScheme";
        this.txtControlHeadersScheme.ReadOnly = true;
        this.txtControlHeadersScheme.Size = new Size(372, 79);
        this.txtControlHeadersScheme.TabIndex = 58;
        // 
        // lblControlStructuresMinimumConditions
        // 
        this.lblControlStructuresMinimumConditions.Location = new Point(38, 182);
        this.lblControlStructuresMinimumConditions.Name = "lblControlStructuresMinimumConditions";
        this.lblControlStructuresMinimumConditions.Size = new Size(485, 20);
        this.lblControlStructuresMinimumConditions.TabIndex = 54;
        this.lblControlStructuresMinimumConditions.Text = "Minimum number of conditions for option to take effect";
        // 
        // numControlStructuresMinimumConditions
        // 
        this.numControlStructuresMinimumConditions.Location = new Point(529, 179);
        this.numControlStructuresMinimumConditions.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numControlStructuresMinimumConditions.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.numControlStructuresMinimumConditions.Name = "numControlStructuresMinimumConditions";
        this.numControlStructuresMinimumConditions.Size = new Size(44, 22);
        this.numControlStructuresMinimumConditions.TabIndex = 55;
        this.numControlStructuresMinimumConditions.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.numControlStructuresMinimumConditions.ValueChanged += new EventHandler(this.numControlStructuresMinimumConditions_ValueChanged);
        // 
        // chkControlStructuresIndentClosingParenthesis
        // 
        this.chkControlStructuresIndentClosingParenthesis.Location = new Point(72, 148);
        this.chkControlStructuresIndentClosingParenthesis.Name = "chkControlStructuresIndentClosingParenthesis";
        this.chkControlStructuresIndentClosingParenthesis.Size = new Size(316, 24);
        this.chkControlStructuresIndentClosingParenthesis.TabIndex = 53;
        this.chkControlStructuresIndentClosingParenthesis.Text = "Indent closing parenthesis";
        this.chkControlStructuresIndentClosingParenthesis.UseVisualStyleBackColor = true;
        this.chkControlStructuresIndentClosingParenthesis.CheckedChanged += new EventHandler(this.chkControlStructuresIndentClosingParenthesis_CheckedChanged);
        // 
        // chkControlStructuresClosingParenthesisOnNewLine
        // 
        this.chkControlStructuresClosingParenthesisOnNewLine.Location = new Point(42, 123);
        this.chkControlStructuresClosingParenthesisOnNewLine.Name = "chkControlStructuresClosingParenthesisOnNewLine";
        this.chkControlStructuresClosingParenthesisOnNewLine.Size = new Size(346, 24);
        this.chkControlStructuresClosingParenthesisOnNewLine.TabIndex = 52;
        this.chkControlStructuresClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
        this.chkControlStructuresClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
        this.chkControlStructuresClosingParenthesisOnNewLine.CheckedChanged += new EventHandler(this.chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged);
        // 
        // chkBreakControlStatements
        // 
        this.chkBreakControlStatements.Location = new Point(12, 12);
        this.chkBreakControlStatements.Name = "chkBreakControlStatements";
        this.chkBreakControlStatements.Size = new Size(390, 24);
        this.chkBreakControlStatements.TabIndex = 48;
        this.chkBreakControlStatements.Text = "Break on primary conditions";
        this.chkBreakControlStatements.UseVisualStyleBackColor = true;
        this.chkBreakControlStatements.CheckedChanged += new EventHandler(this.chkBreakControlStatements_CheckedChanged);
        // 
        // optLinesEndWithLogicalOps
        // 
        this.optLinesEndWithLogicalOps.Location = new Point(42, 67);
        this.optLinesEndWithLogicalOps.Name = "optLinesEndWithLogicalOps";
        this.optLinesEndWithLogicalOps.Size = new Size(373, 24);
        this.optLinesEndWithLogicalOps.TabIndex = 50;
        this.optLinesEndWithLogicalOps.Text = "Lines end with logical operators";
        this.optLinesEndWithLogicalOps.UseVisualStyleBackColor = true;
        // 
        // optLinesStartWithLogicalOps
        // 
        this.optLinesStartWithLogicalOps.Checked = true;
        this.optLinesStartWithLogicalOps.Location = new Point(42, 42);
        this.optLinesStartWithLogicalOps.Name = "optLinesStartWithLogicalOps";
        this.optLinesStartWithLogicalOps.Size = new Size(373, 24);
        this.optLinesStartWithLogicalOps.TabIndex = 49;
        this.optLinesStartWithLogicalOps.TabStop = true;
        this.optLinesStartWithLogicalOps.Text = "Lines start with logical operators";
        this.optLinesStartWithLogicalOps.UseVisualStyleBackColor = true;
        this.optLinesStartWithLogicalOps.CheckedChanged += new EventHandler(this.optLinesStartWithLogicalOps_CheckedChanged);
        // 
        // tabMethodDeclarations
        // 
        this.tabMethodDeclarations.BackColor = SystemColors.Window;
        this.tabMethodDeclarations.BorderStyle = BorderStyle.FixedSingle;
        this.tabMethodDeclarations.Controls.Add(this.lblMaximumParameterCharacters);
        this.tabMethodDeclarations.Controls.Add(this.numMaximumNumberOfParameterCharactersPerLine);
        this.tabMethodDeclarations.Controls.Add(this.chkMethodDeclarationsFirstItemOnNewLine);
        this.tabMethodDeclarations.Controls.Add(this.txtMethodDeclarationsScheme);
        this.tabMethodDeclarations.Controls.Add(this.lblMethodDeclarationsMinimumItems);
        this.tabMethodDeclarations.Controls.Add(this.numMethodDeclarationsMinimumItems);
        this.tabMethodDeclarations.Controls.Add(this.chkMethodDeclarationsIndentClosingParenthesis);
        this.tabMethodDeclarations.Controls.Add(this.chkMethodDeclarationsClosingParenthesisOnNewLine);
        this.tabMethodDeclarations.Controls.Add(this.chkBreakMethodDeclarations);
        this.tabMethodDeclarations.Location = new Point(4, 28);
        this.tabMethodDeclarations.Name = "tabMethodDeclarations";
        this.tabMethodDeclarations.Size = new Size(845, 251);
        this.tabMethodDeclarations.TabIndex = 10;
        this.tabMethodDeclarations.Text = "Method Declarations";
        // 
        // lblMaximumParameterCharacters
        // 
        this.lblMaximumParameterCharacters.Location = new Point(38, 131);
        this.lblMaximumParameterCharacters.Name = "lblMaximumParameterCharacters";
        this.lblMaximumParameterCharacters.Size = new Size(506, 20);
        this.lblMaximumParameterCharacters.TabIndex = 60;
        this.lblMaximumParameterCharacters.Text = "Maximum number of parameter characters per converted line";
        // 
        // numMaximumNumberOfParameterCharactersPerLine
        // 
        this.numMaximumNumberOfParameterCharactersPerLine.Increment = new decimal(new int[] { 10, 0, 0, 0 });
        this.numMaximumNumberOfParameterCharactersPerLine.Location = new Point(550, 128);
        this.numMaximumNumberOfParameterCharactersPerLine.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
        this.numMaximumNumberOfParameterCharactersPerLine.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numMaximumNumberOfParameterCharactersPerLine.Name = "numMaximumNumberOfParameterCharactersPerLine";
        this.numMaximumNumberOfParameterCharactersPerLine.Size = new Size(44, 22);
        this.numMaximumNumberOfParameterCharactersPerLine.TabIndex = 61;
        this.numMaximumNumberOfParameterCharactersPerLine.Value = new decimal(new int[] { 40, 0, 0, 0 });
        this.numMaximumNumberOfParameterCharactersPerLine.ValueChanged += new EventHandler(this.numMaximumNumberOfParameterCharactersPerLine_ValueChanged);
        // 
        // chkMethodDeclarationsFirstItemOnNewLine
        // 
        this.chkMethodDeclarationsFirstItemOnNewLine.Location = new Point(42, 42);
        this.chkMethodDeclarationsFirstItemOnNewLine.Name = "chkMethodDeclarationsFirstItemOnNewLine";
        this.chkMethodDeclarationsFirstItemOnNewLine.Size = new Size(312, 24);
        this.chkMethodDeclarationsFirstItemOnNewLine.TabIndex = 57;
        this.chkMethodDeclarationsFirstItemOnNewLine.Text = "First parameter on new line";
        this.chkMethodDeclarationsFirstItemOnNewLine.UseVisualStyleBackColor = true;
        this.chkMethodDeclarationsFirstItemOnNewLine.CheckedChanged += new EventHandler(this.chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged);
        // 
        // txtMethodDeclarationsScheme
        // 
        this.txtMethodDeclarationsScheme.BackColor = SystemColors.Window;
        this.txtMethodDeclarationsScheme.Font = new Font("Consolas", 9f);
        this.txtMethodDeclarationsScheme.Location = new Point(408, 12);
        this.txtMethodDeclarationsScheme.Multiline = true;
        this.txtMethodDeclarationsScheme.Name = "txtMethodDeclarationsScheme";
        this.txtMethodDeclarationsScheme.ReadOnly = true;
        this.txtMethodDeclarationsScheme.Size = new Size(423, 79);
        this.txtMethodDeclarationsScheme.TabIndex = 67;
        // 
        // lblMethodDeclarationsMinimumItems
        // 
        this.lblMethodDeclarationsMinimumItems.Location = new Point(38, 161);
        this.lblMethodDeclarationsMinimumItems.Name = "lblMethodDeclarationsMinimumItems";
        this.lblMethodDeclarationsMinimumItems.Size = new Size(506, 20);
        this.lblMethodDeclarationsMinimumItems.TabIndex = 62;
        this.lblMethodDeclarationsMinimumItems.Text = "Minimum number of parameters for option to take effect";
        // 
        // numMethodDeclarationsMinimumItems
        // 
        this.numMethodDeclarationsMinimumItems.Location = new Point(550, 158);
        this.numMethodDeclarationsMinimumItems.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numMethodDeclarationsMinimumItems.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.numMethodDeclarationsMinimumItems.Name = "numMethodDeclarationsMinimumItems";
        this.numMethodDeclarationsMinimumItems.Size = new Size(44, 22);
        this.numMethodDeclarationsMinimumItems.TabIndex = 63;
        this.numMethodDeclarationsMinimumItems.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.numMethodDeclarationsMinimumItems.ValueChanged += new EventHandler(this.numMethodDeclarationsMinimumItems_ValueChanged);
        // 
        // chkMethodDeclarationsIndentClosingParenthesis
        // 
        this.chkMethodDeclarationsIndentClosingParenthesis.Location = new Point(72, 92);
        this.chkMethodDeclarationsIndentClosingParenthesis.Name = "chkMethodDeclarationsIndentClosingParenthesis";
        this.chkMethodDeclarationsIndentClosingParenthesis.Size = new Size(308, 24);
        this.chkMethodDeclarationsIndentClosingParenthesis.TabIndex = 59;
        this.chkMethodDeclarationsIndentClosingParenthesis.Text = "Indent closing parenthesis";
        this.chkMethodDeclarationsIndentClosingParenthesis.UseVisualStyleBackColor = true;
        this.chkMethodDeclarationsIndentClosingParenthesis.CheckedChanged += new EventHandler(this.chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged);
        // 
        // chkMethodDeclarationsClosingParenthesisOnNewLine
        // 
        this.chkMethodDeclarationsClosingParenthesisOnNewLine.Location = new Point(42, 67);
        this.chkMethodDeclarationsClosingParenthesisOnNewLine.Name = "chkMethodDeclarationsClosingParenthesisOnNewLine";
        this.chkMethodDeclarationsClosingParenthesisOnNewLine.Size = new Size(338, 24);
        this.chkMethodDeclarationsClosingParenthesisOnNewLine.TabIndex = 58;
        this.chkMethodDeclarationsClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
        this.chkMethodDeclarationsClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
        this.chkMethodDeclarationsClosingParenthesisOnNewLine.CheckedChanged += new EventHandler(this.chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged);
        // 
        // chkBreakMethodDeclarations
        // 
        this.chkBreakMethodDeclarations.Location = new Point(12, 12);
        this.chkBreakMethodDeclarations.Name = "chkBreakMethodDeclarations";
        this.chkBreakMethodDeclarations.Size = new Size(340, 24);
        this.chkBreakMethodDeclarations.TabIndex = 56;
        this.chkBreakMethodDeclarations.Text = "Break on parameters";
        this.chkBreakMethodDeclarations.UseVisualStyleBackColor = true;
        this.chkBreakMethodDeclarations.CheckedChanged += new EventHandler(this.chkBreakMethodDeclarations_CheckedChanged);
        // 
        // tabMethodCalls
        // 
        this.tabMethodCalls.BackColor = SystemColors.Window;
        this.tabMethodCalls.BorderStyle = BorderStyle.FixedSingle;
        this.tabMethodCalls.Controls.Add(this.lblMaximumArgumentCharacters);
        this.tabMethodCalls.Controls.Add(this.numMaximumNumberOfArgumentCharactersPerLine);
        this.tabMethodCalls.Controls.Add(this.chkMethodCallsFirstItemOnNewLine);
        this.tabMethodCalls.Controls.Add(this.txtMethodCallsScheme);
        this.tabMethodCalls.Controls.Add(this.lblMethodCallsMinimumItems);
        this.tabMethodCalls.Controls.Add(this.numMethodCallsMinimumItems);
        this.tabMethodCalls.Controls.Add(this.chkMethodCallsIndentClosingParenthesis);
        this.tabMethodCalls.Controls.Add(this.chkMethodCallsClosingParenthesisOnNewLine);
        this.tabMethodCalls.Controls.Add(this.chkBreakMethodCalls);
        this.tabMethodCalls.Location = new Point(4, 28);
        this.tabMethodCalls.Name = "tabMethodCalls";
        this.tabMethodCalls.Size = new Size(845, 251);
        this.tabMethodCalls.TabIndex = 11;
        this.tabMethodCalls.Text = "Method Calls";
        // 
        // lblMaximumArgumentCharacters
        // 
        this.lblMaximumArgumentCharacters.Location = new Point(38, 131);
        this.lblMaximumArgumentCharacters.Name = "lblMaximumArgumentCharacters";
        this.lblMaximumArgumentCharacters.Size = new Size(506, 20);
        this.lblMaximumArgumentCharacters.TabIndex = 70;
        this.lblMaximumArgumentCharacters.Text = "Maximum number of argument characters per converted line";
        // 
        // numMaximumNumberOfArgumentCharactersPerLine
        // 
        this.numMaximumNumberOfArgumentCharactersPerLine.Increment = new decimal(new int[] { 10, 0, 0, 0 });
        this.numMaximumNumberOfArgumentCharactersPerLine.Location = new Point(550, 128);
        this.numMaximumNumberOfArgumentCharactersPerLine.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
        this.numMaximumNumberOfArgumentCharactersPerLine.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numMaximumNumberOfArgumentCharactersPerLine.Name = "numMaximumNumberOfArgumentCharactersPerLine";
        this.numMaximumNumberOfArgumentCharactersPerLine.Size = new Size(44, 22);
        this.numMaximumNumberOfArgumentCharactersPerLine.TabIndex = 71;
        this.numMaximumNumberOfArgumentCharactersPerLine.Value = new decimal(new int[] { 40, 0, 0, 0 });
        this.numMaximumNumberOfArgumentCharactersPerLine.ValueChanged += new EventHandler(this.numMaximumNumberOfArgumentCharactersPerLine_ValueChanged);
        // 
        // chkMethodCallsFirstItemOnNewLine
        // 
        this.chkMethodCallsFirstItemOnNewLine.Location = new Point(42, 42);
        this.chkMethodCallsFirstItemOnNewLine.Name = "chkMethodCallsFirstItemOnNewLine";
        this.chkMethodCallsFirstItemOnNewLine.Size = new Size(312, 24);
        this.chkMethodCallsFirstItemOnNewLine.TabIndex = 67;
        this.chkMethodCallsFirstItemOnNewLine.Text = "First argument on new line";
        this.chkMethodCallsFirstItemOnNewLine.UseVisualStyleBackColor = true;
        this.chkMethodCallsFirstItemOnNewLine.CheckedChanged += new EventHandler(this.chkMethodCallsFirstItemOnNewLine_CheckedChanged);
        // 
        // txtMethodCallsScheme
        // 
        this.txtMethodCallsScheme.BackColor = SystemColors.Window;
        this.txtMethodCallsScheme.Font = new Font("Consolas", 9f);
        this.txtMethodCallsScheme.Location = new Point(408, 12);
        this.txtMethodCallsScheme.Multiline = true;
        this.txtMethodCallsScheme.Name = "txtMethodCallsScheme";
        this.txtMethodCallsScheme.ReadOnly = true;
        this.txtMethodCallsScheme.Size = new Size(423, 79);
        this.txtMethodCallsScheme.TabIndex = 77;
        // 
        // lblMethodCallsMinimumItems
        // 
        this.lblMethodCallsMinimumItems.Location = new Point(38, 161);
        this.lblMethodCallsMinimumItems.Name = "lblMethodCallsMinimumItems";
        this.lblMethodCallsMinimumItems.Size = new Size(506, 20);
        this.lblMethodCallsMinimumItems.TabIndex = 72;
        this.lblMethodCallsMinimumItems.Text = "Minimum number of arguments for option to take effect";
        // 
        // numMethodCallsMinimumItems
        // 
        this.numMethodCallsMinimumItems.Location = new Point(550, 158);
        this.numMethodCallsMinimumItems.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numMethodCallsMinimumItems.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.numMethodCallsMinimumItems.Name = "numMethodCallsMinimumItems";
        this.numMethodCallsMinimumItems.Size = new Size(44, 22);
        this.numMethodCallsMinimumItems.TabIndex = 73;
        this.numMethodCallsMinimumItems.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.numMethodCallsMinimumItems.ValueChanged += new EventHandler(this.numMethodCallsMinimumItems_ValueChanged);
        // 
        // chkMethodCallsIndentClosingParenthesis
        // 
        this.chkMethodCallsIndentClosingParenthesis.Location = new Point(72, 92);
        this.chkMethodCallsIndentClosingParenthesis.Name = "chkMethodCallsIndentClosingParenthesis";
        this.chkMethodCallsIndentClosingParenthesis.Size = new Size(311, 24);
        this.chkMethodCallsIndentClosingParenthesis.TabIndex = 69;
        this.chkMethodCallsIndentClosingParenthesis.Text = "Indent closing parenthesis";
        this.chkMethodCallsIndentClosingParenthesis.UseVisualStyleBackColor = true;
        this.chkMethodCallsIndentClosingParenthesis.CheckedChanged += new EventHandler(this.chkMethodCallsIndentClosingParenthesis_CheckedChanged);
        // 
        // chkMethodCallsClosingParenthesisOnNewLine
        // 
        this.chkMethodCallsClosingParenthesisOnNewLine.Location = new Point(42, 67);
        this.chkMethodCallsClosingParenthesisOnNewLine.Name = "chkMethodCallsClosingParenthesisOnNewLine";
        this.chkMethodCallsClosingParenthesisOnNewLine.Size = new Size(341, 24);
        this.chkMethodCallsClosingParenthesisOnNewLine.TabIndex = 68;
        this.chkMethodCallsClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
        this.chkMethodCallsClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
        this.chkMethodCallsClosingParenthesisOnNewLine.CheckedChanged += new EventHandler(this.chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged);
        // 
        // chkBreakMethodCalls
        // 
        this.chkBreakMethodCalls.Location = new Point(12, 12);
        this.chkBreakMethodCalls.Name = "chkBreakMethodCalls";
        this.chkBreakMethodCalls.Size = new Size(340, 24);
        this.chkBreakMethodCalls.TabIndex = 66;
        this.chkBreakMethodCalls.Text = "Break on arguments";
        this.chkBreakMethodCalls.UseVisualStyleBackColor = true;
        this.chkBreakMethodCalls.CheckedChanged += new EventHandler(this.chkBreakMethodCalls_CheckedChanged);
        // 
        // tabStringLiteralConcatenation
        // 
        this.tabStringLiteralConcatenation.BackColor = SystemColors.Window;
        this.tabStringLiteralConcatenation.BorderStyle = BorderStyle.FixedSingle;
        this.tabStringLiteralConcatenation.Controls.Add(this.lblStringConcatenationMinimumLineLength);
        this.tabStringLiteralConcatenation.Controls.Add(this.numStringConcatenationMinimumLineLength);
        this.tabStringLiteralConcatenation.Controls.Add(this.txtStringConcatenationSchema);
        this.tabStringLiteralConcatenation.Controls.Add(this.chkBreakStringLiteralConcatenation);
        this.tabStringLiteralConcatenation.Controls.Add(this.optLinesEndWithConcatenationOperator);
        this.tabStringLiteralConcatenation.Controls.Add(this.optLinesStartWithConcatenationOperator);
        this.tabStringLiteralConcatenation.Location = new Point(4, 28);
        this.tabStringLiteralConcatenation.Name = "tabStringLiteralConcatenation";
        this.tabStringLiteralConcatenation.Size = new Size(845, 251);
        this.tabStringLiteralConcatenation.TabIndex = 13;
        this.tabStringLiteralConcatenation.Text = "String Literal Concatenation";
        // 
        // lblStringConcatenationMinimumLineLength
        // 
        this.lblStringConcatenationMinimumLineLength.Location = new Point(42, 99);
        this.lblStringConcatenationMinimumLineLength.Name = "lblStringConcatenationMinimumLineLength";
        this.lblStringConcatenationMinimumLineLength.Size = new Size(492, 20);
        this.lblStringConcatenationMinimumLineLength.TabIndex = 62;
        this.lblStringConcatenationMinimumLineLength.Text = "Minimum line length in characters for option to take effect";
        // 
        // numStringConcatenationMinimumLineLength
        // 
        this.numStringConcatenationMinimumLineLength.Increment = new decimal(new int[] { 10, 0, 0, 0 });
        this.numStringConcatenationMinimumLineLength.Location = new Point(540, 96);
        this.numStringConcatenationMinimumLineLength.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
        this.numStringConcatenationMinimumLineLength.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        this.numStringConcatenationMinimumLineLength.Name = "numStringConcatenationMinimumLineLength";
        this.numStringConcatenationMinimumLineLength.Size = new Size(44, 22);
        this.numStringConcatenationMinimumLineLength.TabIndex = 63;
        this.numStringConcatenationMinimumLineLength.Value = new decimal(new int[] { 40, 0, 0, 0 });
        this.numStringConcatenationMinimumLineLength.ValueChanged += new EventHandler(this.numStringConcatenationMinimumLineLength_ValueChanged);
        // 
        // txtStringConcatenationSchema
        // 
        this.txtStringConcatenationSchema.BackColor = SystemColors.Window;
        this.txtStringConcatenationSchema.Font = new Font("Consolas", 9f);
        this.txtStringConcatenationSchema.Location = new Point(12, 132);
        this.txtStringConcatenationSchema.Multiline = true;
        this.txtStringConcatenationSchema.Name = "txtStringConcatenationSchema";
        this.txtStringConcatenationSchema.ReadOnly = true;
        this.txtStringConcatenationSchema.Size = new Size(674, 103);
        this.txtStringConcatenationSchema.TabIndex = 64;
        // 
        // chkBreakStringLiteralConcatenation
        // 
        this.chkBreakStringLiteralConcatenation.Location = new Point(12, 12);
        this.chkBreakStringLiteralConcatenation.Name = "chkBreakStringLiteralConcatenation";
        this.chkBreakStringLiteralConcatenation.Size = new Size(390, 24);
        this.chkBreakStringLiteralConcatenation.TabIndex = 59;
        this.chkBreakStringLiteralConcatenation.Text = "Break on concatenation operator";
        this.chkBreakStringLiteralConcatenation.UseVisualStyleBackColor = true;
        this.chkBreakStringLiteralConcatenation.CheckedChanged += new EventHandler(this.chkBreakStringLiteralConcatenation_CheckedChanged);
        // 
        // optLinesEndWithConcatenationOperator
        // 
        this.optLinesEndWithConcatenationOperator.Location = new Point(42, 67);
        this.optLinesEndWithConcatenationOperator.Name = "optLinesEndWithConcatenationOperator";
        this.optLinesEndWithConcatenationOperator.Size = new Size(419, 24);
        this.optLinesEndWithConcatenationOperator.TabIndex = 61;
        this.optLinesEndWithConcatenationOperator.Text = "Lines end with concatenation operator";
        this.optLinesEndWithConcatenationOperator.UseVisualStyleBackColor = true;
        this.optLinesEndWithConcatenationOperator.CheckedChanged += new EventHandler(this.optLinesEndWithConcatenationOperator_CheckedChanged);
        // 
        // optLinesStartWithConcatenationOperator
        // 
        this.optLinesStartWithConcatenationOperator.Checked = true;
        this.optLinesStartWithConcatenationOperator.Location = new Point(42, 42);
        this.optLinesStartWithConcatenationOperator.Name = "optLinesStartWithConcatenationOperator";
        this.optLinesStartWithConcatenationOperator.Size = new Size(419, 24);
        this.optLinesStartWithConcatenationOperator.TabIndex = 60;
        this.optLinesStartWithConcatenationOperator.TabStop = true;
        this.optLinesStartWithConcatenationOperator.Text = "Lines start with concatenation operator";
        this.optLinesStartWithConcatenationOperator.UseVisualStyleBackColor = true;
        this.optLinesStartWithConcatenationOperator.CheckedChanged += new EventHandler(this.optLinesStartWithConcatenationOperator_CheckedChanged);
        // 
        // tabLINQ
        // 
        this.tabLINQ.BackColor = SystemColors.Window;
        this.tabLINQ.BorderStyle = BorderStyle.FixedSingle;
        this.tabLINQ.Controls.Add(this.chkStartLINQQueriesOnNewLine);
        this.tabLINQ.Controls.Add(this.chkBreakLINQQueriesOnKeywords);
        this.tabLINQ.Location = new Point(4, 28);
        this.tabLINQ.Name = "tabLINQ";
        this.tabLINQ.Size = new Size(845, 251);
        this.tabLINQ.TabIndex = 12;
        this.tabLINQ.Text = "LINQ";
        // 
        // chkStartLINQQueriesOnNewLine
        // 
        this.chkStartLINQQueriesOnNewLine.Location = new Point(12, 12);
        this.chkStartLINQQueriesOnNewLine.Name = "chkStartLINQQueriesOnNewLine";
        this.chkStartLINQQueriesOnNewLine.Size = new Size(351, 24);
        this.chkStartLINQQueriesOnNewLine.TabIndex = 50;
        this.chkStartLINQQueriesOnNewLine.Text = "Start LINQ queries on a new line";
        this.chkStartLINQQueriesOnNewLine.UseVisualStyleBackColor = true;
        // 
        // chkBreakLINQQueriesOnKeywords
        // 
        this.chkBreakLINQQueriesOnKeywords.Location = new Point(12, 37);
        this.chkBreakLINQQueriesOnKeywords.Name = "chkBreakLINQQueriesOnKeywords";
        this.chkBreakLINQQueriesOnKeywords.Size = new Size(351, 24);
        this.chkBreakLINQQueriesOnKeywords.TabIndex = 51;
        this.chkBreakLINQQueriesOnKeywords.Text = "Break LINQ queries on keywords";
        this.chkBreakLINQQueriesOnKeywords.UseVisualStyleBackColor = true;
        // 
        // frmWhiteSpaceFormatting
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new SizeF(120f, 120f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = SystemColors.Control;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new Size(877, 346);
        this.Controls.Add(this.tabMain);
        this.Controls.Add(this.cmdCancel);
        this.Controls.Add(this.cmdOK);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmWhiteSpaceFormatting";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        this.tabMain.ResumeLayout(false);
        this.tabBraces.ResumeLayout(false);
        this.tabBraces.PerformLayout();
        this.tabIndentation.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.numTabSize).EndInit();
        this.tabCStyleTargetSpacing.ResumeLayout(false);
        this.tabCStyleTargetSpacing.PerformLayout();
        this.tabVBTargetSpacing.ResumeLayout(false);
        this.tabPythonTargetSpacing.ResumeLayout(false);
        this.tabLineEndings.ResumeLayout(false);
        this.tabPointers.ResumeLayout(false);
        this.tabControlStatements.ResumeLayout(false);
        this.tabControlStatements.PerformLayout();
        this.panControlStructures.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumLineLength).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumConditions).EndInit();
        this.tabMethodDeclarations.ResumeLayout(false);
        this.tabMethodDeclarations.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.numMaximumNumberOfParameterCharactersPerLine).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numMethodDeclarationsMinimumItems).EndInit();
        this.tabMethodCalls.ResumeLayout(false);
        this.tabMethodCalls.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.numMaximumNumberOfArgumentCharactersPerLine).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numMethodCallsMinimumItems).EndInit();
        this.tabStringLiteralConcatenation.ResumeLayout(false);
        this.tabStringLiteralConcatenation.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.numStringConcatenationMinimumLineLength).EndInit();
        this.tabLINQ.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
