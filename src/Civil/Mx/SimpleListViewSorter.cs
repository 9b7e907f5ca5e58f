using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Autodesk.Civil.Mx
{
    /// <summary>
    /// Sorts a list view by the clicked column with that column's comparer type; a second click on
    /// the same column reverses the order.
    /// </summary>
    public class SimpleListViewSorter
    {
        readonly ListView listView;
        readonly Type[] comparerTypes;
        int sortColumn = -1;
        SortOrder sortOrder = SortOrder.Ascending;

        public SimpleListViewSorter(ListView listView, Type[] comparerTypes)
        {
            this.listView = listView;
            this.comparerTypes = comparerTypes;
        }

        public void Sort(int column)
        {
            if (column == sortColumn)
                sortOrder = sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
                sortOrder = SortOrder.Ascending;
            sortColumn = column;
            SimpleListViewSort comparer = (SimpleListViewSort)Activator.CreateInstance(comparerTypes[column]);
            comparer.Column = column;
            comparer.Order = sortOrder;
            listView.ListViewItemSorter = comparer;
            listView.Sort();
        }
    }

    public abstract class SimpleListViewSort : IComparer
    {
        public int Column { get; set; }
        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            int result = CompareText(((ListViewItem)x).SubItems[Column].Text, ((ListViewItem)y).SubItems[Column].Text);
            return Order == SortOrder.Descending ? -result : result;
        }

        protected abstract int CompareText(string x, string y);
    }

    public class SimpleListViewTextCaseInsensitiveSort : SimpleListViewSort
    {
        protected override int CompareText(string x, string y)
        {
            return string.Compare(x, y, true, CultureInfo.InvariantCulture);
        }
    }

    public class SimpleListViewIntegerSort : SimpleListViewSort
    {
        protected override int CompareText(string x, string y)
        {
            return long.Parse(x, CultureInfo.InvariantCulture).CompareTo(long.Parse(y, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Text that is not a number, such as an empty level, sorts before every number.
    /// </summary>
    public class SimpleListViewFloatSort : SimpleListViewSort
    {
        protected override int CompareText(string x, string y)
        {
            return Parse(x).CompareTo(Parse(y));
        }

        static double Parse(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NegativeInfinity;
        }
    }
}
