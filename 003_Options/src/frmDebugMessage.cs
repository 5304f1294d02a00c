/*
 * Shows two read-only panes side by side, the prior conversion on the left and the current one on
 * the right, with the first changed character of each selected and scrolled into view. Each pane
 * has its own FindHelper behind its context menu, and Find Again runs only once a search text
 * exists. The current-conversion label follows the splitter. After the form has been shown, a
 * resize splits the width so the left pane gets half of it.
 */
using System;
using System.Windows.Forms;

internal partial class frmDebugMessage : BaseForm
{
	/// <summary>
	/// Set only in OnShown, so resize events raised while the form is built and first laid out
	/// leave the designer widths in place.
	/// </summary>
	private bool isShown;

	private readonly FindHelper priorConversionFinder;
	private readonly FindHelper currentConversionFinder;
	public frmDebugMessage(int currentChangeIndex, int priorChangeIndex, ResultLocationType locationType, string location, string priorConversion, string currentConversion)
	{
		InitializeComponent();
		
		// Each finder is bound to one pane, so Find in a pane's context menu searches only that
		// pane's text.
		priorConversionFinder = new FindHelper(txtPriorConversion, this);
		currentConversionFinder = new FindHelper(txtCurrentConversion, this);
		
		if (locationType == ResultLocationType.FileLocation)
		{
			lblLocationType.Text = "File: ";
		}
		else if (locationType == ResultLocationType.Sample)
		{
			lblLocationType.Text = "Sample: ";
		}
		
		Text = App.ProductName + " - Changed Conversion Results";
		
		txtLocationOfResult.Text = location;
		
		txtPriorConversion.Font = CodeFonts.OriginalCodeFont;
		// An empty prior conversion gets a placeholder message instead, and priorChangeIndex is
		// then not used.
		if (priorConversion.Length > 0)
		{
			txtPriorConversion.Text = priorConversion;
			
			// Selecting one character at the index marks the change, for example index 120 selects
			// the 121st character. HideSelection is false, so the mark stays visible after focus
			// leaves the pane.
			txtPriorConversion.SelectionStart = priorChangeIndex;
			txtPriorConversion.SelectionLength = 1;
			txtPriorConversion.ScrollToCaret();
		}
		else
			txtPriorConversion.Text = "No target code entered - enter target code in 'Samples' file";
		
		txtCurrentConversion.Font = CodeFonts.ConvertedCodeFont;
		txtCurrentConversion.Text = currentConversion;
		// -1 means no change position is known, so the text is shown without a selection.
		if (currentChangeIndex > -1)
		{
			txtCurrentConversion.SelectionStart = currentChangeIndex;
			txtCurrentConversion.SelectionLength = 1;
			txtCurrentConversion.ScrollToCaret();
		}
		
		PositionCurrentConversionLabel();
	}
	private void PositionCurrentConversionLabel()
	{
		// Keeps the label 8 pixels right of the splitter's left edge, for example 520 when the
		// splitter is at 512.
		lblCurrentConversion.Left = splVertical.Left + 8;
	}
	private void splVertical_SplitterMoved(object sender, SplitterEventArgs e)
	{
		PositionCurrentConversionLabel();
	}
	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		
		if (isShown)
		{
			// Uses the outer form width, so a width of 1066 gives the left pane 533. The splitter
			// follows the left-docked pane, and the label is then moved to match.
			txtPriorConversion.Width = Width / 2;
			PositionCurrentConversionLabel();
			Invalidate();
		}
	}
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		
		isShown = true;
	}

	private void mnuCurrentConversionFind_Click(object sender, EventArgs e)
	{
		currentConversionFinder.ShowFind(CodeKind.ConvertedCode);
	}

	private void mnuCurrentConversionFindAgain_Click(object sender, EventArgs e)
	{
		// HasSearchText is read from the class rather than from this pane's finder.
		if (FindHelper.HasSearchText)
			currentConversionFinder.FindAgain();
	}

	private void mnuPriorConversionFind_Click(object sender, EventArgs e)
	{
		priorConversionFinder.ShowFind(CodeKind.OriginalCode);
	}

	private void mnuPriorConversionFindAgain_Click(object sender, EventArgs e)
	{
		if (FindHelper.HasSearchText)
			priorConversionFinder.FindAgain();
	}
	protected override void OnActivated(EventArgs e)
	{
		base.OnActivated(e);
	}
	
	private void cmdNextChangeFromSelectionEnd_Click(object sender, EventArgs e)
	{
	}
	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		
		// KeyPreview is on, so Escape closes the form even while a text box has focus.
		if (e.KeyCode == Keys.Escape)
			Close();
	}
}
