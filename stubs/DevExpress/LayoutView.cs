// Stand-in for the DevExpress grid's card view (DevExpress.XtraGrid.Views.Layout.LayoutView, its columns,
// template card, fields and options; the grid band the designer makes beside it): a panel that draws
// one card a data row, stacked in a column and stretched to the view's width.
// A card shows the fields of the template card where the designer placed them (widths scaled to the
// card), each with its column's display text and its editor's image; a memo field grows to its text.
// Clicking a card focuses its row. Not DevExpress code.
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;

namespace DevExpress.XtraGrid.Columns
{
    public class LayoutViewColumn : GridColumn
    {
        private Views.Layout.LayoutViewField m_field;

        /// <summary>The field of the template card that shows this column.</summary>
        public Views.Layout.LayoutViewField LayoutViewField
        {
            get { return m_field; }
            set
            {
                m_field = value;
                if (value != null)
                    value.Column = this;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>
    /// This band holds only a caption and a name and draws nothing, unlike the DevExpress band,
    /// which holds columns of a banded view.
    /// </summary>
    public class GridBand : Component
    {
        public string Caption { get; set; }
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }
    public enum CardsAlignment { Near, Center, Far }
    public enum FieldTextAlignMode { AlignGlobal, AlignInGroups, AutoSize, CustomSize }
    public enum LayoutCardArrangeRule { ShowWholeCards, AllowPartialCards }

    /// <summary>A field of the template card: where its column is shown on each card.</summary>
    public class LayoutViewField : LayoutControlItem
    {
        public LayoutViewColumn Column { get; internal set; }
        public int EditorPreferredWidth { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
    }

    /// <summary>The template card: the fields and separators every card shows.</summary>
    public class LayoutViewCard : LayoutControlGroup
    {
        public new GroupElementLocation ExpandButtonLocation { get; set; }
        public LayoutViewOptionsItemText OptionsItemText { get; } = new LayoutViewOptionsItemText();
    }

    public class LayoutViewOptionsItemText
    {
        public FieldTextAlignMode AlignMode { get; set; }
        public int TextToControlDistance { get; set; }
    }

    public class LayoutViewOptionsMultiRecordMode
    {
        public bool StretchCardToViewHeight { get; set; }
        public bool StretchCardToViewWidth { get; set; }
    }

    public class LayoutViewOptionsSingleRecordMode
    {
        public CardsAlignment CardAlignment { get; set; }
        public bool StretchCardToViewWidth { get; set; }
    }

    public class LayoutViewOptionsView
    {
        public bool AllowHotTrackFields { get; set; } = true;
        public LayoutCardArrangeRule CardArrangeRule { get; set; }
        public CardsAlignment CardsAlignment { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        /// <summary>
        /// No card caption or expand button is drawn in this stub, whatever these are set to.
        /// DevExpress draws them while they are true.
        /// </summary>
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowCardExpandButton { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowHeaderPanel { get; set; } = true;
        /// <summary>
        /// This stub never reads ViewMode or the other view, card and text options kept here. It
        /// always stacks the cards in one column at the panel's width, whereas DevExpress arranges
        /// the cards by the view mode and these options.
        /// </summary>
        public LayoutViewMode ViewMode { get; set; }
    }

    /// <summary>The card view: one card a data row, stacked from the top.</summary>
    public class LayoutView : ColumnView
    {
        private const int CardMargin = 4;
        private readonly CardPanel m_panel;
        private int m_focused = GridControl.InvalidRowHandle;

        public LayoutView()
        {
            m_panel = new CardPanel(this);
        }

        public Size CardMinSize { get; set; }
        public LayoutViewCard TemplateCard { get; set; }
        public LayoutViewOptionsItemText OptionsItemText { get; } = new LayoutViewOptionsItemText();
        public LayoutViewOptionsMultiRecordMode OptionsMultiRecordMode { get; } = new LayoutViewOptionsMultiRecordMode();
        public LayoutViewOptionsSingleRecordMode OptionsSingleRecordMode { get; } = new LayoutViewOptionsSingleRecordMode();
        public LayoutViewOptionsView OptionsView { get; } = new LayoutViewOptionsView();

        protected internal override Control ViewControl { get { return m_panel; } }

        public override int FocusedRowHandle
        {
            get { return m_focused; }
            set
            {
                if (!IsDataRow(value) || value == m_focused)
                    return;
                int previous = m_focused;
                m_focused = value;
                m_panel.ScrollToCard(value);
                m_panel.Invalidate();
                RaiseFocusedRowChanged(previous, value);
            }
        }

        protected override void RowsChanged()
        {
            m_focused = m_rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            LayoutChanged();
        }

        protected internal override void LayoutChanged()
        {
            m_panel.Arrange();
        }

        /// <summary>The template card's fields and separators, each with its place on a card of that width.</summary>
        internal List<KeyValuePair<BaseLayoutItem, Rectangle>> ArrangeCard(int row, int width, Graphics graphics)
        {
            List<KeyValuePair<BaseLayoutItem, Rectangle>> items = new List<KeyValuePair<BaseLayoutItem, Rectangle>>();
            if (TemplateCard == null)
                return items;
            int templateWidth = Math.Max(1, TemplateCard.Items.Max(i => i.Location.X + i.Size.Width));
            float scale = (float)width / templateWidth;
            // A memo field grows to its text; the items below it move down by as much.
            List<KeyValuePair<int, int>> growth = new List<KeyValuePair<int, int>>();
            foreach (BaseLayoutItem item in TemplateCard.Items.OrderBy(i => i.Location.Y))
            {
                int x = (int)(item.Location.X * scale), right = (int)((item.Location.X + item.Size.Width) * scale);
                int y = item.Location.Y + growth.Where(g => g.Key <= item.Location.Y).Sum(g => g.Value);
                int height = item.Size.Height;
                LayoutViewField field = item as LayoutViewField;
                if (field != null && field.Column != null && field.Column.ColumnEdit is RepositoryItemMemoEdit)
                {
                    Size text = TextRenderer.MeasureText(graphics, CellText(field.Column, row), m_panel.Font, new Size(right - x, int.MaxValue), TextFormatFlags.WordBreak);
                    if (text.Height + 4 > height)
                    {
                        growth.Add(new KeyValuePair<int, int>(item.Location.Y + item.Size.Height, text.Height + 4 - height));
                        height = text.Height + 4;
                    }
                }
                items.Add(new KeyValuePair<BaseLayoutItem, Rectangle>(item, new Rectangle(x, y, right - x, height)));
            }
            return items;
        }

        internal string CellText(GridColumn column, int row)
        {
            return DisplayText(column, GetRowCellValue(row, column), row);
        }

        /// <summary>The control the cards are drawn on.</summary>
        private sealed class CardPanel : Panel
        {
            private readonly LayoutView m_view;
            private readonly List<Rectangle> m_cards = new List<Rectangle>();

            public CardPanel(LayoutView view)
            {
                m_view = view;
                AutoScroll = true;
                DoubleBuffered = true;
                BackColor = SystemColors.Control;
                ResizeRedraw = true;
            }

            /// <summary>Works out each card's place: full width, one under the other.</summary>
            public void Arrange()
            {
                m_cards.Clear();
                int width = Math.Max(m_view.CardMinSize.Width, ClientSize.Width - 2 * CardMargin - SystemInformation.VerticalScrollBarWidth);
                int spacing = m_view.TemplateCard == null ? 2 : m_view.TemplateCard.Spacing.Left;
                int y = CardMargin;
                using (Graphics graphics = CreateGraphics())
                {
                    for (int row = 0; row < m_view.DataRowCount; row++)
                    {
                        List<KeyValuePair<BaseLayoutItem, Rectangle>> items = m_view.ArrangeCard(row, width - 2 * spacing, graphics);
                        int height = Math.Max(m_view.CardMinSize.Height, items.Count == 0 ? 20 : items.Max(i => i.Value.Bottom) + 2 * spacing);
                        m_cards.Add(new Rectangle(CardMargin, y, width, height));
                        y += height + CardMargin;
                    }
                }
                AutoScrollMinSize = new Size(0, y);
                Invalidate();
            }

            public void ScrollToCard(int row)
            {
                if (row < m_cards.Count)
                    AutoScrollPosition = new Point(0, m_cards[row].Top - CardMargin);
            }

            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                Arrange();
            }

            /// <summary>
            /// A click here only focuses the card's row. It opens no editor and picks no field,
            /// whereas DevExpress lets the user edit a field in place.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Focus();
                Point point = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
                int row = m_cards.FindIndex(c => c.Contains(point));
                if (row >= 0)
                    m_view.FocusedRowHandle = row;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (m_cards.Count == 0)
                    return;
                e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
                int spacing = m_view.TemplateCard.Spacing.Left;
                for (int row = 0; row < m_cards.Count; row++)
                {
                    Rectangle card = m_cards[row];
                    e.Graphics.FillRectangle(SystemBrushes.Window, card);
                    e.Graphics.DrawRectangle(row == m_view.FocusedRowHandle ? SystemPens.Highlight : SystemPens.ControlDark, card);
                    foreach (KeyValuePair<BaseLayoutItem, Rectangle> item in m_view.ArrangeCard(row, card.Width - 2 * spacing, e.Graphics))
                    {
                        Rectangle bounds = item.Value;
                        bounds.Offset(card.X + spacing, card.Y + spacing);
                        LayoutViewField field = item.Key as LayoutViewField;
                        if (item.Key is SimpleSeparator)
                            e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Top + bounds.Height / 2, bounds.Right, bounds.Top + bounds.Height / 2);
                        else if (field != null && field.Column != null)
                            DrawField(e.Graphics, field.Column, row, bounds);
                    }
                }
            }

            /// <summary>
            /// Only the value is drawn, as the editor's image and the display text. The field's
            /// caption is not shown, while DevExpress shows each field's caption beside its editor.
            /// </summary>
            private void DrawField(Graphics graphics, LayoutViewColumn column, int row, Rectangle bounds)
            {
                Image image = column.ColumnEdit == null ? null : column.ColumnEdit.GetDisplayImage(m_view.GetRowCellValue(row, column));
                if (image != null)
                {
                    graphics.DrawImage(image, bounds.X, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                    bounds = new Rectangle(bounds.X + image.Width + 2, bounds.Y, bounds.Width - image.Width - 2, bounds.Height);
                }
                TextFormatFlags flags = column.ColumnEdit is RepositoryItemMemoEdit ? TextFormatFlags.WordBreak : TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
                if (column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far)
                    flags |= TextFormatFlags.Right;
                Font font = column.AppearanceCell.Options.UseFont && column.AppearanceCell.Font != null ? column.AppearanceCell.Font : Font;
                TextRenderer.DrawText(graphics, m_view.CellText(column, row), font, bounds, SystemColors.WindowText, flags);
            }
        }
    }
}
