// Stand-in for the DevExpress WinForms tree list (DevExpress.XtraTreeList): a control that shows
// rows bound from a list, arranged as a tree by key and parent fields, in the columns given, with
// the row styles of its format conditions. It draws with a ListView in details view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.StyleFormatConditions;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Rebuilds the whole ListView each time DataSource is set, ExpandAll runs or EndInit is
    /// called. It lists the root rows first and then, depth first, the children of expanded keys,
    /// indented four spaces per level.
    /// </summary>
    public class TreeList : UserControl, ISupportInitialize
    {
        private readonly ListView m_view = new ListView();
        private readonly HashSet<object> m_expanded = new HashSet<object>();
        private object m_dataSource;

        public TreeList()
        {
            m_view.View = View.Details;
            m_view.FullRowSelect = true;
            m_view.Dock = DockStyle.Fill;
            Controls.Add(m_view);
        }

        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        /// <summary>A list of objects whose public properties are the fields.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; m_expanded.Clear(); Fill(); }
        }

        /// <summary>
        /// Nodes open only here, because the stub has no expand buttons and no click handling.
        /// ShowButtons and ShowRoot have no effect, and the user cannot open a collapsed node as in
        /// the real tree list.
        /// </summary>
        public void ExpandAll()
        {
            foreach (object row in Rows())
                m_expanded.Add(Field(row, KeyFieldName));
            Fill();
        }

        public void BeginInit() { }

        public void EndInit() { Fill(); }

        private IEnumerable<object> Rows()
        {
            IEnumerable rows = m_dataSource as IEnumerable;
            if (rows != null)
                foreach (object row in rows)
                    yield return row;
        }

        /// <summary>
        /// Fields are read only as public properties through reflection. A DataTable source
        /// therefore gives no rows and DataView rows give null for every field, whereas the real
        /// tree list binds both of these.
        /// </summary>
        private static object Field(object row, string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            var property = row.GetType().GetProperty(name);
            return property == null ? null : property.GetValue(row, null);
        }

        private List<TreeListColumn> VisibleColumns()
        {
            List<TreeListColumn> columns = new List<TreeListColumn>();
            foreach (TreeListColumn column in Columns)
                if (column.VisibleIndex >= 0)
                    columns.Add(column);
            columns.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            return columns;
        }

        private void Fill()
        {
            List<TreeListColumn> columns = VisibleColumns();
            m_view.BeginUpdate();
            m_view.Columns.Clear();
            m_view.Items.Clear();
            m_view.HeaderStyle = OptionsView.ShowColumns ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
            m_view.GridLines = OptionsView.ShowHorzLines || OptionsView.ShowVertLines;
            foreach (TreeListColumn column in columns)
                m_view.Columns.Add(column.Caption, column.Width,
                    column.AppearanceCell.TextOptions.HAlignment == Utils.HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left);

            List<object> rows = new List<object>(Rows());
            HashSet<object> keys = new HashSet<object>();
            foreach (object row in rows)
                keys.Add(Field(row, KeyFieldName));
            // Roots are the rows whose parent key is no row's key.
            foreach (object row in rows)
                if (!keys.Contains(Field(row, ParentFieldName) ?? new object()))
                    AddRow(row, 0, rows, columns);
            m_view.EndUpdate();
        }

        private void AddRow(object row, int level, List<object> rows, List<TreeListColumn> columns)
        {
            ListViewItem item = null;
            foreach (TreeListColumn column in columns)
            {
                string text = Convert.ToString(Field(row, column.FieldName));
                if (item == null)
                    item = new ListViewItem(new string(' ', level * 4) + text);
                else
                    item.SubItems.Add(text);
            }
            if (item == null)
                return;
            item.Tag = row;
            // Only row-wide conditions are applied here, and only their BackColor and Font.
            // Single-cell conditions and ForeColor are ignored, unlike the real tree list, which
            // applies them.
            foreach (StyleFormatCondition condition in FormatConditions)
            {
                if (condition.ApplyToRow && condition.Matches(Field(row, condition.Column == null ? null : condition.Column.FieldName)))
                {
                    if (condition.Appearance.Options.UseBackColor)
                        item.BackColor = condition.Appearance.BackColor;
                    if (condition.Appearance.Options.UseFont && condition.Appearance.Font != null)
                        item.Font = condition.Appearance.Font;
                }
            }
            m_view.Items.Add(item);

            object key = Field(row, KeyFieldName);
            if (!m_expanded.Contains(key))
                return;
            foreach (object child in rows)
                if (Equals(Field(child, ParentFieldName), key) && !Equals(Field(child, KeyFieldName), key))
                    AddRow(child, level + 1, rows, columns);
        }
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        public bool ShowButtons { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        public string FieldName { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public Utils.AppearanceObject AppearanceCell { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject AppearanceHeader { get; } = new Utils.AppearanceObject();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
    }
}

namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    public class StyleFormatCondition
    {
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
        public bool ApplyToRow { get; set; }
        public Columns.TreeListColumn Column { get; set; }
        public XtraGrid.FormatConditionEnum Condition { get; set; }
        public object Value1 { get; set; }

        /// <summary>Whether a cell value meets the condition (numbers compared as numbers).</summary>
        public bool Matches(object value)
        {
            if (value == null || Value1 == null)
                return false;
            int order;
            try
            {
                order = Convert.ToDecimal(value).CompareTo(Convert.ToDecimal(Value1));
            }
            catch (Exception)
            {
                order = string.CompareOrdinal(value.ToString(), Value1.ToString());
            }
            switch (Condition)
            {
                case XtraGrid.FormatConditionEnum.Equal: return order == 0;
                case XtraGrid.FormatConditionEnum.NotEqual: return order != 0;
                case XtraGrid.FormatConditionEnum.Greater: return order > 0;
                case XtraGrid.FormatConditionEnum.GreaterOrEqual: return order >= 0;
                case XtraGrid.FormatConditionEnum.Less: return order < 0;
                case XtraGrid.FormatConditionEnum.LessOrEqual: return order <= 0;
                default: return false;
            }
        }
    }

    public class StyleFormatConditionCollection : List<StyleFormatCondition>
    {
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// This enum lacks the real Between, NotBetween and Expression members.
    /// </summary>
    public enum FormatConditionEnum { None, Equal, NotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }
}

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }
}
