/*
 * Two ListView helpers. ListViewColumnResizer records each column's share of the total column
 * width when constructed, then ResizeColumns spreads the columns in those shares across the list's
 * client width, never narrower than the original total. ListViewColumnSorter is the IComparer for
 * sorting items: it compares the sort column's subitems as integers, as dates or as
 * case-insensitive text. SortByColumn sets the column and the order, then calls ListView.Sort,
 * which uses this comparer only once it is the list's ListViewItemSorter.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class ListViewColumnResizer
{
    private readonly ListView listView;
    private readonly Form form;
    /// <summary>
    /// The sum of the column widths at construction, used as the minimum layout width.
    /// </summary>
    private readonly int totalWidth;
    /// <summary>
    /// Maps each column index to its fraction of totalWidth. The fractions are fixed at
    /// construction, so columns added later have no entry.
    /// </summary>
    private readonly Dictionary<int, double> columnRatios = new Dictionary<int, double>();

    public ListViewColumnResizer(ListView listView, Form form)
    {
        this.listView = listView;
        this.form = form;
        totalWidth = 0;

        for (int i = 0; i < this.listView.Columns.Count; i++)
        {
            totalWidth += this.listView.Columns[i].Width;
        }

        for (int i = 0; i < this.listView.Columns.Count; i++)
        {
            // Example: widths of 100 and 300 give a total of 400 and ratios of 0.25 and 0.75.
            columnRatios.Add(i, (double) this.listView.Columns[i].Width / (double) totalWidth);
        }
    }

    public void ResizeColumns()
    {
        // A minimized or hidden list is left alone, since its client width at that point does not
        // describe its visible size.
        if (form.WindowState != FormWindowState.Minimized)
        {
            if (!listView.Visible)
            {
                return;
            }

            int clientWidth = listView.ClientSize.Width;

            if (clientWidth > totalWidth)
            {
                for (int i = 0; i < listView.Columns.Count; i++)
                {
                    // Example: ratios of 0.25 and 0.75 with a client width of 800 give 200 and
                    // 600. The int cast truncates, so the columns can fall a pixel or so short of
                    // the client width.
                    listView.Columns[i].Width = (int) (columnRatios[i] * clientWidth);
                }
            }
            else
            {
                for (int i = 0; i < listView.Columns.Count; i++)
                {
                    // When the list is narrower, the columns go back to roughly their original
                    // widths, which can leave the columns wider than the visible area.
                    listView.Columns[i].Width = (int) (columnRatios[i] * totalWidth);
                }
            }
        }
    }
}

internal sealed partial class ListViewColumnSorter : IComparer
{
    /// <summary>
    /// Compares case-insensitively under the current culture. It also orders the boxed ints and
    /// tick values below.
    /// </summary>
    private readonly System.Collections.CaseInsensitiveComparer comparer;
    private readonly ListView listView;
    private readonly List<int> numericColumns;
    private readonly List<int> dateColumns;
    /// <summary>
    /// Starts at column 0 with no sort order, and with no order Compare treats every pair as equal.
    /// </summary>
    private int sortColumn;
    private SortOrder sortOrder;

    public ListViewColumnSorter(ListView listView, List<int> numericColumns = null, List<int> dateColumns = null)
    {
        sortColumn = 0;
        sortOrder = SortOrder.None;
        comparer = new System.Collections.CaseInsensitiveComparer();
        this.listView = listView;
        this.numericColumns = numericColumns;
        this.dateColumns = dateColumns;
    }

    public bool IsDescending
    {
        get
        {
            return sortOrder == SortOrder.Descending;
        }
    }

    public int Compare(object x, object y)
    {
        ListViewItem first = (ListViewItem) x;
        ListViewItem second = (ListViewItem) y;
        int result;

        // Text in numeric columns must convert to Int32, or Convert.ToInt32 throws during the
        // sort.
        if (numericColumns != null && numericColumns.Contains(sortColumn))
        {
            result = comparer.Compare(System.Convert.ToInt32(first.SubItems[sortColumn].Text), System.Convert.ToInt32(second.SubItems[sortColumn].Text));
        }
        else if (dateColumns != null && dateColumns.Contains(sortColumn))
        {
            DateTime firstDate;
            DateTime secondDate;

            // The columns are compared as dates only if both cells parse. Otherwise those two
            // cells fall back to a text comparison.
            if (DateTime.TryParse(first.SubItems[sortColumn].Text, out firstDate) && DateTime.TryParse(second.SubItems[sortColumn].Text, out secondDate))
            {
                result = comparer.Compare(firstDate.Ticks, secondDate.Ticks);
            }
            else
            {
                result = comparer.Compare(first.SubItems[sortColumn].Text, second.SubItems[sortColumn].Text);
            }
        }
        else
        {
            result = comparer.Compare(first.SubItems[sortColumn].Text, second.SubItems[sortColumn].Text);
        }

        // Descending negates the ascending result. Any other order returns 0, leaving every pair
        // equal.
        if (sortOrder == SortOrder.Ascending)
        {
            return result;
        }
        else if (sortOrder == SortOrder.Descending)
        {
            return -result;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// On the same column, toggle flips ascending to descending, and otherwise the descending
    /// argument decides. Example: column 2 ascending, called with toggle set, becomes descending.
    /// Called again with toggle set and descending false, it returns to ascending.
    /// </summary>
    public void SortByColumn(int column, bool descending, bool toggle)
    {
        if (column == sortColumn)
        {
            if (toggle && sortOrder == SortOrder.Ascending)
            {
                sortOrder = SortOrder.Descending;
            }
            else if (descending)
            {
                sortOrder = SortOrder.Descending;
            }
            else
            {
                sortOrder = SortOrder.Ascending;
            }
        }
        else
        {
            // A column index past the last column falls back to column 0.
            if (column >= listView.Columns.Count)
            {
                sortColumn = 0;
            }
            else
            {
                sortColumn = column;
            }

            if (descending)
            {
                sortOrder = SortOrder.Descending;
            }
            else
            {
                sortOrder = SortOrder.Ascending;
            }
        }

        // The sort happens between BeginUpdate and EndUpdate, so the list is repainted once rather
        // than while items move.
        listView.BeginUpdate();
        listView.Sort();
        listView.EndUpdate();
    }
}
