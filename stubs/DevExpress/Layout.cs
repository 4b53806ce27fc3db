// Stand-in for the DevExpress layout control (DevExpress.XtraLayout): places each item's control at
// the item's designer bounds inside its group, with the item's caption as a label to its left, and
// hides the hidden items. Horizontal bands that only hidden items used are closed up, items that
// reach the right edge follow the control's width, and a group with a caption can be collapsed
// by clicking it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public Padding(int all) : this(all, all, all, all) { }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
    public enum TextAlignModeGroup { AlignLocal, AlignWithChildren, UseParentOptions, CustomSize }
    public enum LayoutType { Horizontal, Vertical }

    public class LayoutControl : Panel, ISupportInitialize
    {
        private const int GroupCaptionHeight = 20;
        private readonly Dictionary<BaseLayoutItem, Label> m_labels = new Dictionary<BaseLayoutItem, Label>();
        private LayoutControlGroup m_root;
        private bool m_initializing;

        public LayoutControl() { }

        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public bool AllowCustomizationMenu { get; set; } = true;
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public OptionsView OptionsView { get; } = new OptionsView();

        public LayoutControlGroup Root
        {
            get { return m_root; }
            set
            {
                m_root = value;
                if (value != null)
                    value.SetOwner(this);
                PerformLayout();
            }
        }

        public void BeginInit() { m_initializing = true; }

        public void EndInit()
        {
            m_initializing = false;
            m_root?.SetOwner(this);
            PerformLayout();
        }

        /// <summary>
        /// BeginUpdate does nothing here, and EndUpdate only lays the control out again. In
        /// DevExpress, BeginUpdate holds back layout updates until the matching EndUpdate. Here,
        /// every item change made between the two still calls ItemChanged and lays the control out
        /// at once.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { PerformLayout(); }
        public void BestFit() { PerformLayout(); }

        /// <summary>The size the visible items take.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return m_root == null ? Size : new Size(Width, GroupHeight(m_root));
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_initializing || m_root == null)
                return;
            PlaceGroup(m_root, new Rectangle(Point.Empty, ClientSize), m_root.Visible);
        }

        private static bool Shows(BaseLayoutItem item)
        {
            return item.Visibility != LayoutVisibility.Never && item.Visibility != LayoutVisibility.OnlyInCustomization;
        }

        private static int ContentTop(LayoutControlGroup group)
        {
            return (group.TextVisible ? GroupCaptionHeight : 0) + group.Padding.Top;
        }

        /// <summary>The height the group needs: its caption, and its items once closed up.</summary>
        private int GroupHeight(LayoutControlGroup group)
        {
            if (group.TextVisible && !group.Expanded)
                return GroupCaptionHeight;
            List<BaseLayoutItem> shown = group.Items.Where(Shows).ToList();
            int bottom = 0;
            foreach (BaseLayoutItem item in shown.Where(i => !(i is EmptySpaceItem)))
                bottom = Math.Max(bottom, MapY(shown, item.Location.Y) + ItemHeight(item));
            return ContentTop(group) + bottom + group.Padding.Bottom;
        }

        private int ItemHeight(BaseLayoutItem item)
        {
            return item is LayoutControlGroup child ? GroupHeight(child) : item.Size.Height;
        }

        /// <summary>A designer Y moved up by the bands above it that no shown item (empty space aside) covers.</summary>
        private static int MapY(List<BaseLayoutItem> shown, int y)
        {
            int removed = 0;
            for (int row = 0; row < y; row++)
                if (!shown.Any(i => !(i is EmptySpaceItem) && i.Location.Y <= row && row < i.Location.Y + i.Size.Height))
                    removed++;
            return y - removed;
        }

        private void PlaceGroup(LayoutControlGroup group, Rectangle bounds, bool visible)
        {
            Label caption = LabelOf(group);
            caption.Visible = visible && group.TextVisible;
            if (caption.Visible)
            {
                caption.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, GroupCaptionHeight);
                caption.Text = (group.ExpandButtonVisible ? (group.Expanded ? "\u25BE " : "\u25B8 ") : string.Empty) + group.Text;
            }
            bool showItems = visible && (!group.TextVisible || group.Expanded);
            List<BaseLayoutItem> shown = group.Items.Where(Shows).ToList();
            int designWidth = group.Items.Count == 0 ? 0 : group.Items.Max(i => i.Location.X + i.Size.Width);
            int width = bounds.Width - group.Padding.Left - group.Padding.Right;
            int extra = Math.Max(0, width - designWidth);
            foreach (BaseLayoutItem item in group.Items)
            {
                bool itemVisible = showItems && Shows(item);
                int x = item.Location.X, w = item.Size.Width;
                if (item.Location.X + item.Size.Width == designWidth && extra > 0)
                {
                    if (item.MaxSize.Width > 0 && item.MaxSize.Width == item.Size.Width)
                        x += extra;
                    else
                        w += extra;
                }
                Rectangle itemBounds = new Rectangle(bounds.X + group.Padding.Left + x, bounds.Y + ContentTop(group) + MapY(shown, item.Location.Y),
                    w, ItemHeight(item));
                if (item is LayoutControlGroup child)
                    PlaceGroup(child, itemBounds, itemVisible);
                else if (item is LayoutControlItem controlItem)
                    PlaceItem(controlItem, itemBounds, itemVisible);
            }
        }

        private void PlaceItem(LayoutControlItem item, Rectangle bounds, bool visible)
        {
            Rectangle inner = new Rectangle(bounds.X + item.Padding.Left, bounds.Y + item.Padding.Top,
                Math.Max(0, bounds.Width - item.Padding.Left - item.Padding.Right), Math.Max(0, bounds.Height - item.Padding.Top - item.Padding.Bottom));
            Label label = LabelOf(item);
            bool hasText = item.TextVisible && !string.IsNullOrEmpty(item.Text);
            label.Visible = visible && hasText;
            if (hasText)
            {
                int textWidth = Math.Max(item.TextSize.Width, TextRenderer.MeasureText(item.Text, Font).Width);
                label.Text = item.Text;
                label.Bounds = new Rectangle(inner.X, inner.Y, textWidth, Math.Min(inner.Height, 20));
                int shift = textWidth + item.TextToControlDistance;
                inner = new Rectangle(inner.X + shift, inner.Y, Math.Max(0, inner.Width - shift), inner.Height);
            }
            if (item.Control == null)
                return;
            if (item.Control.Parent != this)
                Controls.Add(item.Control);
            item.Control.Visible = visible;
            item.Control.Bounds = inner;
        }

        private Label LabelOf(BaseLayoutItem item)
        {
            if (!m_labels.TryGetValue(item, out Label label))
            {
                label = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
                if (item is LayoutControlGroup group)
                {
                    label.BackColor = Color.FromArgb(220, 226, 238);
                    label.Font = new Font(Font, FontStyle.Bold);
                    label.Click += (s, e) =>
                    {
                        if (group.ExpandButtonVisible)
                            group.Expanded = !group.Expanded;
                    };
                }
                m_labels[item] = label;
                Controls.Add(label);
            }
            return label;
        }

        internal void ItemChanged()
        {
            if (!m_initializing)
                PerformLayout();
        }
    }

    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; } = 5;
        public TextAlignModeGroup AlignMode { get; set; }
    }

    public class OptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
        public bool AllowHotTrack { get; set; }
    }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility m_visibility;
        private Size m_size;
        private Point m_location;
        private string m_text;

        public string Name { get; set; }
        public string CustomizationFormText { get; set; }
        public Size MaxSize { get; set; }
        /// <summary>
        /// MinSize, SizeConstraintsType and Spacing are only stored, and this stub's layout never
        /// reads them. DevExpress applies the size constraints and adds spacing outside each item's
        /// padding.
        /// </summary>
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(5);
        public Utils.Padding Spacing { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public int TextToControlDistance { get; set; } = 5;
        /// <summary>
        /// TextLocation is ignored: a caption is placed to the left of its control when it is laid
        /// out. DevExpress can also put it above, below or to the right.
        /// </summary>
        public DevExpress.Utils.Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public bool AllowHotTrack { get; set; }
        public DevExpress.Utils.AppearanceObject AppearanceItemCaption { get; } = new DevExpress.Utils.AppearanceObject();
        public LayoutControl Owner { get; internal set; }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; Owner?.ItemChanged(); }
        }

        public Point Location
        {
            get { return m_location; }
            set { m_location = value; Owner?.ItemChanged(); }
        }

        public Size Size
        {
            get { return m_size; }
            set { m_size = value; Owner?.ItemChanged(); }
        }

        public int Width { get { return m_size.Width; } set { Size = new Size(value, m_size.Height); } }
        public int Height { get { return m_size.Height; } set { Size = new Size(m_size.Width, value); } }

        public LayoutVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; Owner?.ItemChanged(); }
        }

        public bool Visible { get { return Visibility != LayoutVisibility.Never; } }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
    }

    public class SimpleSeparator : BaseLayoutItem
    {
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        private bool m_expanded = true;

        public LayoutControlGroup() { Padding = new Utils.Padding(0); }

        public LayoutGroupItemCollection Items { get; } = new LayoutGroupItemCollection();
        public bool ExpandButtonVisible { get; set; }
        public DevExpress.Utils.Locations ExpandButtonLocation { get; set; }
        /// <summary>
        /// GroupBordersVisible is only stored: no border is drawn, and the caption bar shows
        /// whenever TextVisible is set. In DevExpress, hiding the group borders also hides the
        /// group's caption.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
        public bool EnableIndentsWithoutBorders { get; set; }
        public LayoutType DefaultLayoutType { get; set; }
        public event EventHandler ExpandedChanged;

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded == value)
                    return;
                m_expanded = value;
                Owner?.ItemChanged();
                ExpandedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void SetOwner(LayoutControl owner)
        {
            Owner = owner;
            foreach (BaseLayoutItem item in Items)
            {
                item.Owner = owner;
                (item as LayoutControlGroup)?.SetOwner(owner);
            }
        }
    }

    public class LayoutGroupItemCollection : List<BaseLayoutItem>
    {
        public void AddRange(BaseLayoutItem[] items) { base.AddRange(items); }
    }
}
