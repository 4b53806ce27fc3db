using System;
using System.Drawing;
using System.Globalization;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Microsoft.Win32;

namespace Seagull.DataViewer
{
    /// <summary>
    /// The filter panel of a main screen: the view combo, the time span combo (the last hour, day,
    /// week or month up to now, or a date range: its last item) with the date and time editors of the
    /// range, and the filter expression of the custom view. It shows the items that the chosen view
    /// and time span use, fits the panel's height to them, and builds the time criteria on the time
    /// column ("[UTC] &gt;= #...#", in UTC when the column is).
    /// </summary>
    public class CustomFilterManager
    {
        private static readonly TimeSpan[] s_spans = { TimeSpan.FromHours(1), TimeSpan.FromDays(1), TimeSpan.FromDays(7), TimeSpan.FromDays(30) };

        private readonly LayoutControl m_layout;
        private readonly LayoutControlGroup m_group;
        private readonly LayoutControlItem m_dateFromItem, m_dateToItem, m_timeFromItem, m_timeToItem, m_viewItem, m_timeSpanItem, m_filterItem;
        private readonly DateEdit m_dateFrom, m_dateTo;
        private readonly TimeEdit m_timeFrom, m_timeTo;
        private readonly ComboBoxEdit m_view, m_timeSpan;
        private readonly string m_timeColumn;
        private bool m_loading;

        public CustomFilterManager(LayoutControl layout, LayoutControlGroup group, LayoutControlItem dateFrom, LayoutControlItem dateTo,
                                   LayoutControlItem timeFrom, LayoutControlItem timeTo, LayoutControlItem view, LayoutControlItem timeSpan,
                                   LayoutControlItem filter, string timeColumn)
        {
            m_layout = layout;
            m_group = group;
            m_dateFromItem = dateFrom;
            m_dateToItem = dateTo;
            m_timeFromItem = timeFrom;
            m_timeToItem = timeTo;
            m_viewItem = view;
            m_timeSpanItem = timeSpan;
            m_filterItem = filter;
            m_timeColumn = timeColumn;
            m_dateFrom = (DateEdit)dateFrom.Control;
            m_dateTo = (DateEdit)dateTo.Control;
            m_timeFrom = (TimeEdit)timeFrom.Control;
            m_timeTo = (TimeEdit)timeTo.Control;
            m_view = (ComboBoxEdit)view.Control;
            m_timeSpan = (ComboBoxEdit)timeSpan.Control;

            m_view.SelectedIndexChanged += (s, e) => Changed(true);
            m_timeSpan.SelectedIndexChanged += (s, e) => Changed(false);
            EventHandler rangeChanged = (s, e) =>
            {
                if (IsDateRange && !IsCustomFilterMode)
                    Changed(false);
            };
            m_dateFrom.EditValueChanged += rangeChanged;
            m_dateTo.EditValueChanged += rangeChanged;
            m_timeFrom.EditValueChanged += rangeChanged;
            m_timeTo.EditValueChanged += rangeChanged;
            m_group.ExpandedChanged += (s, e) => FitHeight();
        }

        /// <summary>The view combo's index of the custom view.</summary>
        public int CustomViewIndex { get; set; }

        public bool IsCustomFilterMode { get { return m_view.SelectedIndex == CustomViewIndex; } }

        /// <summary>Whether the time span is the date range (the combo's item after the fixed spans).</summary>
        public bool IsDateRange { get { return m_timeSpan.SelectedIndex >= s_spans.Length; } }

        /// <summary>A view was chosen.</summary>
        public event EventHandler ViewChanged;

        /// <summary>The view, the time span or the range changed: the rows are to be read again.</summary>
        public event EventHandler FilterUpdateNeeded;

        public int TimeSpanIndex
        {
            get { return m_timeSpan.SelectedIndex; }
            set
            {
                if (value != m_timeSpan.SelectedIndex && value >= 0)
                    m_timeSpan.SelectedIndex = value;
            }
        }

        /// <summary>The time criteria: the range, or the chosen span up to now (the first span when none is chosen).</summary>
        public string TimeFilterString
        {
            get
            {
                bool utc = m_timeColumn.EndsWith("UTC", StringComparison.OrdinalIgnoreCase);
                if (IsDateRange)
                {
                    DateTime from = m_dateFrom.DateTime.Date + m_timeFrom.Time.TimeOfDay;
                    DateTime to = m_dateTo.DateTime.Date + m_timeTo.Time.TimeOfDay;
                    if (utc)
                    {
                        from = from.ToUniversalTime();
                        to = to.ToUniversalTime();
                    }
                    return "[" + m_timeColumn + "] >= " + Literal(from) + " And [" + m_timeColumn + "] <= " + Literal(to);
                }
                DateTime now = utc ? DateTime.UtcNow : DateTime.Now;
                return "[" + m_timeColumn + "] >= " + Literal(now - s_spans[Math.Max(0, m_timeSpan.SelectedIndex)]);
            }
        }

        private static string Literal(DateTime time)
        {
            return "#" + time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
        }

        private void Changed(bool view)
        {
            if (m_loading)
                return;
            Update();
            if (view && ViewChanged != null)
                ViewChanged(this, EventArgs.Empty);
            if (FilterUpdateNeeded != null)
                FilterUpdateNeeded(this, EventArgs.Empty);
        }

        /// <summary>Shows the items the chosen view and time span use, and fits the panel to them.</summary>
        public void Update()
        {
            m_loading = true;
            try
            {
                // Nothing chosen yet (no saved state): the first view and the first time span.
                if (m_view.SelectedIndex < 0)
                    m_view.SelectedIndex = 0;
                if (m_timeSpan.SelectedIndex < 0)
                    m_timeSpan.SelectedIndex = 0;
            }
            finally
            {
                m_loading = false;
            }
            bool custom = IsCustomFilterMode;
            LayoutVisibility range = !custom && IsDateRange ? LayoutVisibility.Always : LayoutVisibility.Never;
            m_filterItem.Visibility = custom ? LayoutVisibility.Always : LayoutVisibility.Never;
            m_timeSpanItem.Visibility = custom ? LayoutVisibility.Never : LayoutVisibility.Always;
            m_dateFromItem.Visibility = range;
            m_dateToItem.Visibility = range;
            m_timeFromItem.Visibility = range;
            m_timeToItem.Visibility = range;
            m_viewItem.Visibility = LayoutVisibility.Always;
            FitHeight();
        }

        private void FitHeight()
        {
            m_layout.Height = m_layout.GetPreferredSize(Size.Empty).Height;
        }

        /// <summary>
        /// Reads View, TimeSpan, the range (QWORD FILETIMEs "DateFromFT", ..., else the texts
        /// "DateFrom", ...) and FilterExpanded; what is missing keeps its value. A restored view is
        /// raised as ViewChanged, as a chosen one is.
        /// </summary>
        public void LoadFromRegistry(RegistryKey key)
        {
            object view = key.GetValue("View");
            m_loading = true;
            try
            {
                if (view is int)
                    m_view.SelectedIndex = (int)view;
                object span = key.GetValue("TimeSpan");
                if (span is int)
                    m_timeSpan.SelectedIndex = (int)span;
                DateTime value;
                if (ReadTime(key, "DateFrom", out value))
                    m_dateFrom.DateTime = value;
                if (ReadTime(key, "DateTo", out value))
                    m_dateTo.DateTime = value;
                if (ReadTime(key, "TimeFrom", out value))
                    m_timeFrom.Time = value;
                if (ReadTime(key, "TimeTo", out value))
                    m_timeTo.Time = value;
                bool expanded;
                if (bool.TryParse(key.GetValue("FilterExpanded") as string, out expanded))
                    m_group.Expanded = expanded;
            }
            finally
            {
                m_loading = false;
            }
            if (view is int && ViewChanged != null)
                ViewChanged(this, EventArgs.Empty);
        }

        private static bool ReadTime(RegistryKey key, string name, out DateTime value)
        {
            value = DateTime.MinValue;
            object fileTime = key.GetValue(name + "FT");
            if (fileTime is long)
            {
                value = DateTime.FromFileTime((long)fileTime);
                return true;
            }
            return DateTime.TryParse(key.GetValue(name) as string, out value);
        }

        public void SaveToRegistry(RegistryKey key)
        {
            key.SetValue("View", m_view.SelectedIndex);
            key.SetValue("TimeSpan", m_timeSpan.SelectedIndex);
            WriteTime(key, "DateFromFT", m_dateFrom.DateTime);
            WriteTime(key, "DateToFT", m_dateTo.DateTime);
            WriteTime(key, "TimeFromFT", m_timeFrom.Time);
            WriteTime(key, "TimeToFT", m_timeTo.Time);
            key.SetValue("FilterExpanded", m_group.Expanded.ToString());
        }

        /// <summary>A FILETIME value; an editor that has no date yet (before 1601) writes none.</summary>
        private static void WriteTime(RegistryKey key, string name, DateTime value)
        {
            if (value.Year > 1601)
                key.SetValue(name, value.ToFileTime(), RegistryValueKind.QWord);
        }
    }
}
