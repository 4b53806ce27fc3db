// Stand-in for the Codejock ReportControl interop assembly (XtremeReportControl): the control's
// model, i.e. columns, records and their items, rows, selection, group and sort order, paint
// settings and icons, with the members parts 011, 012 and 020 call. Rows are built by
// ReportControl.Populate; part 012's AxReportControl draws them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace XtremeReportControl
{
    /// <summary>Read-only, indexable list of the model's objects.</summary>
    public abstract class ReportCollection<T> : IEnumerable
    {
        internal readonly List<T> list = new List<T>();
        public int Count { get { return list.Count; } }
        public T this[int index] { get { return list[index]; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class ReportColumn
    {
        public string Caption { get; set; }
        /// <summary>Position of the item this column shows in each record.</summary>
        public int ItemIndex { get; internal set; }
        /// <summary>Position in the Columns collection.</summary>
        public int Index { get; internal set; }
        /// <summary>Pixels when AutoSize is off; otherwise the column's share of the width left.</summary>
        public int Width { get; set; }
        public bool Resizable { get; set; }
        public bool Visible { get; set; } = true;
        public bool Sortable { get; set; } = true;
        public bool AutoSize { get; set; } = true;
        public bool AllowRemove { get; set; } = true;
        public XTPColumnAlignment HeaderAlignment { get; set; }
        /// <summary>Icon id in the control's Icons; 0 is none.</summary>
        public int Icon { get; set; }
    }

    public class ReportColumns : ReportCollection<ReportColumn>
    {
        public ReportColumn Add(int itemIndex, string caption, int width, bool resizable)
        {
            ReportColumn column = new ReportColumn { ItemIndex = itemIndex, Caption = caption, Width = width, Resizable = resizable, Index = Count };
            list.Add(column);
            return column;
        }
    }

    /// <summary>The columns that group (GroupsOrder) or sort (SortOrder) the rows, first one first.</summary>
    public class ReportColumnOrder : ReportCollection<ReportColumn>
    {
        public void Add(ReportColumn column) { list.Add(column); }
        public void DeleteAll() { list.Clear(); }
    }

    public class ReportRecordItem
    {
        public ReportRecord Record { get; internal set; }
        /// <summary>Position in the record.</summary>
        public int Index { get; internal set; }
        public object Value { get; set; }
        public bool HasCheckbox { get; set; }
        public bool Checked { get; set; }
        /// <summary>A check box toggles on a click only while its item is editable.</summary>
        public bool Editable { get; set; } = true;
        /// <summary>OLE_COLOR, 0x00BBGGRR.</summary>
        public uint ForeColor { get; set; }
        public XTPColumnAlignment Alignment { get; set; }
        /// <summary>Caption of the group row when the record is grouped by this item; empty takes the value.</summary>
        public string GroupCaption { get; set; }
        public int Icon { get; set; }
        public string Tooltip { get; set; }
    }

    public class ReportRecord : ReportCollection<ReportRecordItem>
    {
        public object Tag { get; set; }

        public ReportRecordItem AddItem(object value)
        {
            ReportRecordItem item = new ReportRecordItem { Record = this, Index = Count, Value = value };
            list.Add(item);
            return item;
        }
    }

    public class ReportRecords : ReportCollection<ReportRecord>
    {
        public ReportRecord Add()
        {
            ReportRecord record = new ReportRecord();
            list.Add(record);
            return record;
        }

        public void DeleteAll() { list.Clear(); }
    }

    /// <summary>A row built by Populate: a record's row, or a group row whose Childs hold the group.</summary>
    public class ReportRow
    {
        readonly ReportControl owner;
        internal readonly string key;

        internal ReportRow(ReportControl owner, ReportRecord record, string groupCaption, string key)
        {
            this.owner = owner;
            this.key = key;
            Record = record;
            GroupCaption = groupCaption;
        }

        /// <summary>Null for a group row.</summary>
        public ReportRecord Record { get; private set; }
        public bool GroupRow { get { return Record == null; } }
        public string GroupCaption { get; private set; }
        public ReportRows Childs { get; } = new ReportRows();
        /// <summary>Position in the control's Rows; -1 while hidden in a collapsed group.</summary>
        public int Index { get; internal set; }
        public bool Selected { get; set; }

        /// <summary>Collapsing a group takes its rows out of Rows; the state outlives the next Populate.</summary>
        public bool Expanded
        {
            get { return !GroupRow || !owner.collapsed.Contains(key); }
            set
            {
                if (!GroupRow || value == Expanded)
                    return;
                if (value)
                    owner.collapsed.Remove(key);
                else
                    owner.collapsed.Add(key);
                owner.Layout();
            }
        }
    }

    public class ReportRows : ReportCollection<ReportRow> { }

    /// <summary>The rows in Rows that are selected, in their order.</summary>
    public class ReportSelectedRows : IEnumerable
    {
        readonly ReportControl owner;

        internal ReportSelectedRows(ReportControl owner) { this.owner = owner; }

        List<ReportRow> Rows() { return owner.Rows.list.Where(row => row.Selected).ToList(); }
        public int Count { get { return Rows().Count; } }
        public ReportRow this[int index] { get { return Rows()[index]; } }
        public void Add(ReportRow row) { row.Selected = true; }
        public void DeleteAll() { owner.all.ForEach(row => row.Selected = false); }
        public IEnumerator GetEnumerator() { return Rows().GetEnumerator(); }
    }

    public class ReportHitTestInfo
    {
        public ReportHitTestInfo(XTPReportHitTestInfoCode ht, ReportRow row, ReportColumn column, ReportRecordItem item)
        {
            this.ht = ht;
            Row = row;
            Column = column;
            Item = item;
        }

        public XTPReportHitTestInfoCode ht { get; private set; }
        public ReportRow Row { get; private set; }
        public ReportColumn Column { get; private set; }
        public ReportRecordItem Item { get; private set; }
    }

    public class ReportPaintManager
    {
        public XTPReportColumnStyle ColumnStyle { get; set; }
        public XTPReportGridStyle VerticalGridStyle { get; set; }
        public XTPReportGridStyle HorizontalGridStyle { get; set; }
        public bool ShadeSortColumn { get; set; } = true;
        /// <summary>OLE_COLOR of the indent left of grouped rows.</summary>
        public uint GroupIndentColor { get; set; } = 0xFFFFFF;
    }

    /// <summary>Images by id, read from files when loaded (the callers delete the files right after).</summary>
    public class ReportImageManager
    {
        readonly Dictionary<int, Image> images = new Dictionary<int, Image>();

        public void LoadBitmap(string path, int id, XTPImageState state)
        {
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
            using (Image image = Image.FromStream(stream))
                images[id] = new Bitmap(image);
        }

        public void LoadIcon(string path, int id, XTPImageState state)
        {
            using (Icon icon = new Icon(path, 16, 16))
                images[id] = icon.ToBitmap();
        }

        /// <summary>The image loaded under id, or null.</summary>
        public Image GetImage(int id)
        {
            Image image;
            images.TryGetValue(id, out image);
            return image;
        }
    }
}
