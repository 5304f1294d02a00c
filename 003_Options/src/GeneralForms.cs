/*
 * Holds shared window helpers: a find-next search over a rich text box, proportional column widths
 * and column sorting for list views, and saving and restoring form size, position and state.
 * SearchForm keeps its search string and options in static fields, so every instance shares the
 * last search. FormResizing stores the main window's bounds and state under fixed keys. It stores
 * the size of every other sizable form under keys built from that form's Name, all through
 * TorbeLio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal class SearchForm
{
    /// <summary>
    /// These fields are static, so the options and the last search string carry over between
    /// instances, whichever text box each one searches.
    /// </summary>
    private static bool _matchCase;
    private static bool _wholeWordsOnly;
    private readonly RichTextBox _textBox;
    private readonly Form _owner;
    private static string _lastSearchedString = "";

    public SearchForm(RichTextBox textBox, Form owner)
    {
        _textBox = textBox;
        _owner = owner;
    }

    /// <summary>
    /// True once any non-empty string has been stored as the search, whether or not it was found.
    /// </summary>
    public static bool ResultsNotEmpty
    {
        get
        {
            return _lastSearchedString.Length > 0;
        }
    }

    /// <summary>
    /// Shows the find dialog, seeded with the current selection or, failing that, the last searched
    /// string, along with the stored options.
    /// </summary>
    public void Search(SearchType searchType)
    {
        // A box holding only whitespace counts as empty: a message naming the pane is shown and
        // focus returns to the box.
        if (_textBox.Text.Trim().Length == 0)
        {
            if (searchType == SearchType.OriginalCode)
            {
                Msgbox.show(_owner, "There is no original code to search.");
            }
                else
                {
                Msgbox.show(_owner, "There is no converted code to search.");
            }

            _textBox.Focus();

            return;
        }

        string originalText;

        if (_textBox.SelectedText.Length > 0)
        {
            originalText = _textBox.SelectedText;
        }
            else if (_lastSearchedString.Length > 0)
            {
            originalText = _lastSearchedString;
        }
            else
            {
            originalText = "";
        }

        string formText;

        if (searchType == SearchType.OriginalCode)
        {
            formText = "Find in Original Code";
        }
            else
            {
            formText = "Find in Converted Code";
        }

        using (FindsForm findsForm = new FindsForm(
            formText, originalText, _matchCase, _wholeWordsOnly, this))
        {
            findsForm.ShowDialog(_owner);
        }
    }

    /// <summary>
    /// Repeats the stored search, starting just past the current selection.
    /// </summary>
    public void SearchAgain()
    {
        Find();
    }

    /// <summary>
    /// Stores the new search string and options for later SearchAgain calls, then searches at once.
    /// </summary>
    public void SetSearchText(string findText, bool matchCase, bool wholeWordsOnly)
    {
        _lastSearchedString = findText;
        _matchCase = matchCase;
        _wholeWordsOnly = wholeWordsOnly;

        Find();
    }

    private void Find()
    {
        RichTextBoxFinds searchOptions;

        if (_matchCase && _wholeWordsOnly)
        {
            searchOptions = RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase;
        }
            else if (_matchCase)
            {
            searchOptions = RichTextBoxFinds.MatchCase;
        }
            else if (_wholeWordsOnly)
            {
            searchOptions = RichTextBoxFinds.WholeWord;
        }
            else
            {
            searchOptions = RichTextBoxFinds.None;
        }

        // RichTextBox.Find selects the match and returns its start, or -1 if there is none.
        // Starting one past SelectionStart skips the match selected by the previous call, so
        // repeated calls move forward. When that search fails, or the caret is at the last
        // character, the search wraps to the start. Example: in "abab", searching "ab" with the
        // match at 0 selected searches from 1 and finds 2; the next call searches from 3, fails,
        // and wraps to 0.
        int insertionPointLocation = -1;

        if (_textBox.SelectionStart + 1 < _textBox.Text.Length)
        {
            insertionPointLocation =
                _textBox.Find(_lastSearchedString, _textBox.SelectionStart + 1, searchOptions);
        }

            if (insertionPointLocation == -1)
        {
            insertionPointLocation = _textBox.Find(_lastSearchedString, 0, searchOptions);

            // The not-found message appears only when the whole text has no match.
            if (insertionPointLocation == -1)
            {
                Msgbox.show(_owner, "The term \"" + _lastSearchedString + "\" was not found.");
            }
        }
    }
}

/// <summary>
/// Keeps list view columns at the width proportions they had when the resizer was constructed.
/// Columns must not be added afterwards, since the fractions are keyed only by the column indexes
/// present then.
/// </summary>
internal class ListViewColumnResizer
{
    private readonly ListView _listView;
    private readonly Form _form;
    private readonly int _widthBeforeResizing;
    private readonly Dictionary<int, double> _percentOfTotals = new Dictionary<int, double>();

    public ListViewColumnResizer(ListView listView, Form form)
    {
        _listView = listView;
        _form = form;
        _widthBeforeResizing = 0;

        for (int i = 0; i < _listView.Columns.Count; i++)
        {
            _widthBeforeResizing += _listView.Columns[i].Width;
        }

        for (int i = 0; i < _listView.Columns.Count; i++)
        {
            // Example: widths 100 and 300 give a total of 400 and fractions 0.25 and 0.75.
            _percentOfTotals.Add(i, (double)_listView.Columns[i].Width / _widthBeforeResizing);
        }
    }

    public void ListViewResize()
    {
        // Nothing is done while the form is minimized or the list is hidden, so the collapsed
        // sizes of those states never change the column widths.
        if (_form.WindowState != FormWindowState.Minimized)
        {
            if (!_listView.Visible)
            {
                return;
            }

            int widthAfterResizing = _listView.ClientSize.Width;

            // When the list is wider than the original total, columns scale with the client width:
            // fractions 0.25 and 0.75 at a width of 800 give 200 and 600, truncated by the int
            // cast. Otherwise the original widths are restored as fraction times original total,
            // so columns never shrink below them.
            if (widthAfterResizing > _widthBeforeResizing)
            {
                for (int i = 0; i < _listView.Columns.Count; i++)
                {
                    _listView.Columns[i].Width =
                        (int)(_percentOfTotals[i] * widthAfterResizing);
                }
            }
                else
                {
                for (int i = 0; i < _listView.Columns.Count; i++)
                {
                    _listView.Columns[i].Width =
                        (int)(_percentOfTotals[i] * _widthBeforeResizing);
                }
            }
        }
    }
}

/// <summary>
/// Orders ListViewItems by the text of one subitem column, compared as integers, dates or
/// case-insensitive text depending on the column, then applies the sort direction. ListView.Sort
/// uses this comparer only when it is assigned as the list view's ListViewItemSorter.
/// </summary>
internal class ListViewComparer : IComparer
{
    private readonly System.Collections.CaseInsensitiveComparer _caseInsensitiveComparer;
    private readonly ListView _listView;
    private readonly List<int> _integerColumnIndexes;
    private readonly List<int> _dateTimeColumnIndexes;
    /// <summary>
    /// Starts on column 0 with no sort order; while the order is None, Compare returns 0 for every
    /// pair.
    /// </summary>
    private int _columnIndex = 0;
    private SortOrder _sortOrder = SortOrder.None;

    public ListViewComparer(
            ListView listView, List<int> integerColumnIndexes = null,
        List<int> dateTimeColumnIndexes = null)
    {
        _caseInsensitiveComparer = new System.Collections.CaseInsensitiveComparer();
        _listView = listView;
        _integerColumnIndexes = integerColumnIndexes;
        _dateTimeColumnIndexes = dateTimeColumnIndexes;
    }

    public bool IsDescending
    {
        get
        {
            return _sortOrder == SortOrder.Descending;
        }
    }

    public int Compare(object x, object y)
    {
        ListViewItem item1 = (ListViewItem)x;
        ListViewItem item2 = (ListViewItem)y;

        int compareResult;

        // Integer columns convert both texts with Convert.ToInt32, which throws FormatException on
        // text that is not a whole number, so these columns must hold only integers.
        if (_integerColumnIndexes != null && _integerColumnIndexes.Contains(_columnIndex))
        {
            compareResult = _caseInsensitiveComparer.Compare(
                Convert.ToInt32(item1.SubItems[_columnIndex].Text),
                    Convert.ToInt32(item2.SubItems[_columnIndex].Text));
        }
            else if (_dateTimeColumnIndexes != null &&
                _dateTimeColumnIndexes.Contains(_columnIndex))
            {
            // Dates that parse are compared by their tick counts.

            DateTime date1;
            DateTime date2;

            // If either text fails to parse, both are compared as text, so a column mixing dates
            // and other text still sorts without throwing.
            if (DateTime.TryParse(item1.SubItems[_columnIndex].Text, out date1) &&
                DateTime.TryParse(item2.SubItems[_columnIndex].Text, out date2))
            {
                compareResult = _caseInsensitiveComparer.Compare(date1.Ticks, date2.Ticks);
            }
                else
                {
                compareResult = _caseInsensitiveComparer.Compare(
                    item1.SubItems[_columnIndex].Text, item2.SubItems[_columnIndex].Text);
            }
        }
            else
            {
            // CaseInsensitiveComparer compares strings ignoring case under the current culture, so
            // "abc" and "ABC" compare equal.
            compareResult = _caseInsensitiveComparer.Compare(item1.SubItems[_columnIndex].Text,
                item2.SubItems[_columnIndex].Text);
        }

            if (_sortOrder == SortOrder.Ascending)
        {
            return compareResult;
        }

        if (_sortOrder == SortOrder.Descending)
        {
            return -compareResult;
        }

        return 0;
    }

    /// <summary>
    /// Chooses the sort column and direction, then sorts. Sorting the current column again with
    /// allowIncrementalSorting turns ascending into descending. From descending it goes back to
    /// ascending, unless beginDescending keeps it descending. A newly chosen column starts in the
    /// direction beginDescending gives.
    /// </summary>
    public void SortColumn(
            int columnIndex, bool beginDescending, bool allowIncrementalSorting)
    {
        if (columnIndex == _columnIndex)
        {
            if (allowIncrementalSorting && _sortOrder == SortOrder.Ascending)
            {
                _sortOrder = SortOrder.Descending;
            }
                else if (beginDescending)
                {
                _sortOrder = SortOrder.Descending;
            }
                else
                {
                _sortOrder = SortOrder.Ascending;
            }
        }
            else
            {
            // An index past the last column falls back to column 0. Negative indexes are not
            // checked and must not be passed.
            if (columnIndex >= _listView.Columns.Count)
            {
                _columnIndex = 0;
            }
                else
                {
                _columnIndex = columnIndex;
            }

            if (beginDescending)
            {
                _sortOrder = SortOrder.Descending;
            }
                else
                {
                _sortOrder = SortOrder.Ascending;
            }
        }

        // BeginUpdate and EndUpdate suspend redrawing, so the reordered list repaints once.
        _listView.BeginUpdate();
        _listView.Sort();
        _listView.EndUpdate();
    }
}

internal static class FormResizing
{
    private const string MainWindowStateSettingsKey = "Main Window State";
    private const string MaximizedBeforeMinimizedSettingsKey = "Maximized Before Minimized";
    private const string MainWindowLeftSettingsKey = "Main Window Left";
    private const string MainWindowTopSettingsKey = "Main Window Top";
    private const string MainWindowWidthSettingsKey = "Main Window Width";
    private const string MainWindowHeightSettingsKey = "Main Window Height";

    /// <summary>
    /// A saved maximized state, or a saved minimized state that followed a maximized one, maximizes
    /// the form and skips the saved bounds. Otherwise the form keeps its normal state and takes the
    /// saved size and position.
    /// </summary>
    public static void SetFormSizeAndLocation(Form form)
    {
        string windowState = 

            TorbeLio

            .GetSetting(MainWindowStateSettingsKey, "Normal");

        if (windowState == "Maximized")
        {
            form.WindowState = FormWindowState.Maximized;

            return;
        }
            else if (windowState == "Minimized")
            {
            bool maximizedBeforeMinimized = 

                TorbeLio

                .GetSetting(MaximizedBeforeMinimizedSettingsKey, false);

                if (maximizedBeforeMinimized)
            {
                form.WindowState = FormWindowState.Maximized;

                return;
            }
        }

            int width = 

            TorbeLio

            .GetSetting(MainWindowWidthSettingsKey, 0);
        int height = 

            TorbeLio

            .GetSetting(MainWindowHeightSettingsKey, 0);

            // Zero means no saved size, and a saved size below the form's MinimumSize is ignored.
            if (width != 0)
        {
            if (width >= form.MinimumSize.Width)
            {
                form.Width = width;
            }
        }

            if (height != 0)
        {
            if (height >= form.MinimumSize.Height)
            {
                form.Height = height;
            }
        }

            // A saved position is applied only if the window, at its restored size, fits entirely
            // inside the primary screen's working area. Example: with a working area from 0 and
            // 1920 wide, a saved left of 1000 and a width of 1000 end at 2000, so the current left
            // is kept.
            Rectangle primaryWorkingArea = Screen.PrimaryScreen.WorkingArea;

            int left = 

            TorbeLio

            .GetSetting(MainWindowLeftSettingsKey, form.Left);

            if (left >= primaryWorkingArea.Left &&
            left + form.Width <= primaryWorkingArea.Left + primaryWorkingArea.Width)
        {
            form.Left = left;
        }

            int top = 

            TorbeLio

            .GetSetting(MainWindowTopSettingsKey, form.Top);

            if (top >= primaryWorkingArea.Top &&
            top + form.Height <= primaryWorkingArea.Top + primaryWorkingArea.Height)
        {
            form.Top = top;
        }
    }

    /// <summary>
    /// Saves the window state as the enum's name, which matches the strings SetFormSizeAndLocation
    /// compares against. When minimized, the caller's before-minimized bounds are saved, together
    /// with whether the window was maximized, so it can reopen maximized. When maximized, only the
    /// state is written and the last normal bounds stay in place.
    /// </summary>
    public static void SetFormSizeAndLocationSettings(
        Form form, 

            FormWindowState

            beforeMinimizedWindowState,  int beforeMinimizedLeft,
        int beforeMinimizedTop, int beforeMinimizedWidth, int beforeMinimizedHeight)
    {
        

            TorbeLio

            .SetSetting(MainWindowStateSettingsKey, form.WindowState.ToString());

        if (form.WindowState == FormWindowState.Minimized)
        {
            

                TorbeLio

                .SetSetting(MaximizedBeforeMinimizedSettingsKey,
                    beforeMinimizedWindowState == FormWindowState.Maximized);
            

                TorbeLio

                .SetSetting(MainWindowLeftSettingsKey, beforeMinimizedLeft);
            

                TorbeLio

                .SetSetting(MainWindowTopSettingsKey, beforeMinimizedTop);
            

                TorbeLio

                .SetSetting(MainWindowWidthSettingsKey, beforeMinimizedWidth);
            

                TorbeLio

                .SetSetting(MainWindowHeightSettingsKey, beforeMinimizedHeight);
        }
            else if (form.WindowState == FormWindowState.Normal)
            {
            

                TorbeLio

                .SetSetting(MainWindowLeftSettingsKey, form.Left);
            

                TorbeLio

                .SetSetting(MainWindowTopSettingsKey, form.Top);
            

                TorbeLio

                .SetSetting(MainWindowWidthSettingsKey, form.Width);
            

                TorbeLio

                .SetSetting(MainWindowHeightSettingsKey, form.Height);
        }
    }

    /// <summary>
    /// Keys are built from the form's Name, so forms that share a Name share one saved size.
    /// </summary>
    private static string FormWidthSettingsKey(Form form)
    {
        return form.Name + ".width";
    }

    private static string FormHeightSettingsKey(Form form)
    {
        return form.Name + ".height";
    }

    /// <summary>
    /// Only ever enlarges the form: a saved size smaller than the current one, or no saved size
    /// (0), leaves that dimension unchanged.
    /// </summary>
    public static void InitializeWidthAndHeight(Form form)
    {
        int savedWidth = 

            TorbeLio

            .GetSetting(FormWidthSettingsKey(form), 0);

        if (savedWidth > form.Width)
        {
            form.Width = savedWidth;
        }

            int savedHeight = 

            TorbeLio

            .GetSetting(FormHeightSettingsKey(form), 0);

        if (savedHeight > form.Height)
        {
            form.Height = savedHeight;
        }
    }

    public static void

        SetWidthAndHeightSettings

    (Form form)
    {
        // Fixed-size forms, and windows that are maximized or minimized, save nothing, so only the
        // size of a sizable window in its normal state is stored.
        if (form.FormBorderStyle != FormBorderStyle.Sizable)
        {
            return;
        }

        if (form.WindowState == FormWindowState.Normal)
        {
            

                TorbeLio

                .SetSetting(FormWidthSettingsKey(form), form.Width);
            

                TorbeLio

                .SetSetting(FormHeightSettingsKey(form), form.Height);
        }
    }
}
