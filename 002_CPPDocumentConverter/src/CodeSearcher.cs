/*
 * Searches the text of one RichTextBox and selects the next match, wrapping to the top when
 * needed. ShowFindDialog refuses to open on blank text, fills the dialog with the current
 * selection or the last term, and hands this searcher to FindDialog. Find stores the term and
 * options, and FindNext reuses them without the dialog. The term and both flags are static, so
 * every CodeSearcher instance shares them.
 */
using System;
using System.Windows.Forms;

internal sealed partial class CodeSearcher
{
    /// <summary>
    /// Shared by all instances. HasSearchTerm treats the empty value as no search having been made
    /// yet.
    /// </summary>
    private static string searchTerm = "";
    private static bool matchCase;
    private static bool wholeWord;
    private readonly RichTextBox textBox;
    private readonly Form owner;

    public CodeSearcher(RichTextBox textBox, Form owner)
    {
        this.textBox = textBox;
        this.owner = owner;
    }

    public static bool HasSearchTerm
    {
        get
        {
            return searchTerm.Length > 0;
        }
    }

    public void ShowFindDialog(SearchTarget target)
    {
        // Text made only of whitespace counts as empty, so the dialog never opens over a blank
        // box.
        if (textBox.Text.Trim().Length == 0)
        {
            if (target == SearchTarget.OriginalCode)
            {
                MessageHelper.ShowInformation(owner, "There is no original code to search.");
            }
            else
            {
                MessageHelper.ShowInformation(owner, "There is no converted code to search.");
            }

            textBox.Focus();
            return;
        }

        string initialTerm;

        // A selection takes priority over the remembered term. The term is used only when nothing
        // is selected.
        if (textBox.SelectedText.Length > 0)
        {
            initialTerm = textBox.SelectedText;
        }
        else if (searchTerm.Length > 0)
        {
            initialTerm = searchTerm;
        }
        else
        {
            initialTerm = "";
        }

        string title;

        if (target == SearchTarget.OriginalCode)
        {
            title = "Find in Original Code";
        }
        else
        {
            title = "Find in Converted Code";
        }

        using (FindDialog dialog = new FindDialog(title, initialTerm, matchCase, wholeWord, this))
        {
            dialog.ShowDialog(owner);
        }
    }

    /// <summary>
    /// Repeats the last search with the stored term and flags, so Find or the dialog normally sets
    /// them first.
    /// </summary>
    public void FindNext()
    {
        FindNextOccurrence();
    }

    /// <summary>
    /// The values are stored before searching, so later FindNext calls repeat this same search.
    /// </summary>
    public void Find(string term, bool matchCaseOption, bool wholeWordOption)
    {
        searchTerm = term;
        matchCase = matchCaseOption;
        wholeWord = wholeWordOption;

        FindNextOccurrence();
    }

    private void FindNextOccurrence()
    {
        // Maps the two stored flags onto the RichTextBoxFinds bit flags, combining them when both
        // are set.
        RichTextBoxFinds options;

        if (matchCase && wholeWord)
        {
            options = RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase;
        }
        else if (matchCase)
        {
            options = RichTextBoxFinds.MatchCase;
        }
        else if (wholeWord)
        {
            options = RichTextBoxFinds.WholeWord;
        }
        else
        {
            options = RichTextBoxFinds.None;
        }

        // Searching starts one character past the current selection start, so an occurrence that
        // is already selected is skipped. When nothing is found from there, the search wraps to
        // the top. A match is selected.
        int position = -1;

        // Guard example: with 10 characters and the selection starting at 9, 9 + 1 is not below
        // 10, so the forward search is skipped and only the wrapped search from 0 runs.
        if (textBox.SelectionStart + 1 < textBox.Text.Length)
        {
            position = textBox.Find(searchTerm, textBox.SelectionStart + 1, options);
        }

        if (position == -1)
        {
            position = textBox.Find(searchTerm, 0, options);

            if (position == -1)
            {
                MessageHelper.ShowInformation(owner, "The term \"" + searchTerm + "\" was not found.");
            }
        }

        if (position > -1)
        {
            // Selects exactly the term's length, so the next call starts one character past this
            // match.
            textBox.Select(position, searchTerm.Length);
        }
    }
}
