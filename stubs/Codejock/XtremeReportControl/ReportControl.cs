// Stand-in for the Codejock ReportControl interop assembly (XtremeReportControl): the report
// control's model behind part 012's AxReportControl. Populate turns Records into Rows, sorted and
// grouped by GroupsOrder and SortOrder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace XtremeReportControl
{
    public class ReportControl
    {
        internal readonly List<ReportRow> all = new List<ReportRow>();
        internal readonly HashSet<string> collapsed = new HashSet<string>();
        List<ReportRow> top = new List<ReportRow>();

        public ReportControl() { SelectedRows = new ReportSelectedRows(this); }

        public ReportColumns Columns { get; } = new ReportColumns();
        public ReportRecords Records { get; } = new ReportRecords();
        /// <summary>What is shown: group rows and, under an expanded group, its rows. Built by Populate.</summary>
        public ReportRows Rows { get; } = new ReportRows();
        public ReportSelectedRows SelectedRows { get; private set; }
        public ReportColumnOrder GroupsOrder { get; } = new ReportColumnOrder();
        public ReportColumnOrder SortOrder { get; } = new ReportColumnOrder();

        /// <summary>
        /// Rebuilds the rows from the records: ordered by the group captions of the GroupsOrder
        /// columns, then by the values of the SortOrder columns (otherwise kept in record order),
        /// with one group row per caption and level.
        /// </summary>
        public void Populate()
        {
            Comparer<ReportRecord> order = Comparer<ReportRecord>.Create(delegate (ReportRecord a, ReportRecord b)
            {
                int result = 0;
                foreach (ReportColumn column in GroupsOrder)
                    if (result == 0)
                        result = string.Compare(GroupText(a, column), GroupText(b, column), StringComparison.CurrentCulture);
                foreach (ReportColumn column in SortOrder)
                    if (result == 0)
                        result = Compare(Item(a, column)?.Value, Item(b, column)?.Value);
                return result;
            });
            all.Clear();
            top = Build(Records.list.OrderBy(record => record, order).ToList(), 0, string.Empty);
            Layout();
        }

        List<ReportRow> Build(List<ReportRecord> records, int level, string path)
        {
            List<ReportRow> rows = new List<ReportRow>();
            if (level == GroupsOrder.Count)
                rows.AddRange(records.Select(record => new ReportRow(this, record, null, null)));
            else
                foreach (IGrouping<string, ReportRecord> group in records.GroupBy(record => GroupText(record, GroupsOrder[level])))
                {
                    ReportRow row = new ReportRow(this, null, group.Key, path + "\n" + group.Key);
                    row.Childs.list.AddRange(Build(group.ToList(), level + 1, row.key));
                    rows.Add(row);
                }
            all.AddRange(rows);
            return rows;
        }

        /// <summary>Lists the rows to show in Rows and numbers them.</summary>
        internal void Layout()
        {
            all.ForEach(row => row.Index = -1);
            Rows.list.Clear();
            Show(top);
        }

        void Show(List<ReportRow> rows)
        {
            foreach (ReportRow row in rows)
            {
                row.Index = Rows.Count;
                Rows.list.Add(row);
                if (row.GroupRow && row.Expanded)
                    Show(row.Childs.list);
            }
        }

        static ReportRecordItem Item(ReportRecord record, ReportColumn column)
        {
            return column.ItemIndex < record.Count ? record[column.ItemIndex] : null;
        }

        static string GroupText(ReportRecord record, ReportColumn column)
        {
            ReportRecordItem item = Item(record, column);
            if (item == null)
                return string.Empty;
            return string.IsNullOrEmpty(item.GroupCaption) ? Convert.ToString(item.Value) : item.GroupCaption;
        }

        /// <summary>Values of one type by their own order, others by their text.</summary>
        static int Compare(object a, object b)
        {
            if (a is IComparable && b != null && a.GetType() == b.GetType())
                return ((IComparable)a).CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }
    }
}
