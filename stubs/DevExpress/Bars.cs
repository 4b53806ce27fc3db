// Stand-in for the DevExpress bar manager (DevExpress.XtraBars): each bar is a ToolStrip in the
// manager's top dock control; static items are labels, button items buttons (check buttons keep
// Down), edit items combo boxes or text boxes over their repository item. Items follow later
// changes of their caption, state and visibility. Shortcut keys pressed anywhere in the manager's
// Form reach its items (a message filter, as the real manager's keyboard hook).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8 }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, object link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public object Link { get; }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
        public Keys Key { get; }
    }

    /// <summary>Keeps the bars, items and dock controls of a form and shows the bars as tool strips.</summary>
    public class BarManager : Component, ISupportInitialize, IMessageFilter
    {
        private Control m_form;

        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }

        public BarCollection Bars { get; } = new BarCollection();
        public BarItems Items { get; } = new BarItems();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public bool ShowFullMenusAfterDelay { get; set; }
        public bool ShowShortcutInScreenTips { get; set; }
        public bool UseAltKeyForMenu { get; set; }
        public bool UseF10KeyForMenu { get; set; }
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public ToolTipController ToolTipController { get; set; }
        public object Controller { get; set; }

        public Control Form
        {
            get { return m_form; }
            set
            {
                m_form = value;
                if (m_form != null)
                    Application.AddMessageFilter(this);
            }
        }

        public void BeginInit() { }

        /// <summary>Builds each bar's tool strip in the dock control of its side.</summary>
        public void EndInit()
        {
            // Strips are built only here, once, so bars added later never show. Visible, DockRow,
            // DockCol, CanDockStyle and OptionsBar are never read, unlike DevExpress, which hides
            // a bar whose Visible is false and arranges bars by row and column.
            foreach (Bar bar in Bars)
            {
                bar.Manager = this;
                // None, Left, Right and Standalone bars go to the first top dock, or else the
                // first dock, unlike DevExpress, which docks them at their own side or floats
                // them.
                BarDockControl dock = DockControls.FirstOrDefault(d => d.Dock == (bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top))
                    ?? DockControls.FirstOrDefault();
                if (dock == null)
                    continue;
                ToolStrip strip = bar.CreateStrip();
                dock.Controls.Add(strip);
                dock.Height = strip.PreferredSize.Height;
            }
            foreach (BarDockControl dock in DockControls.Where(d => d.Controls.Count == 0))
                dock.Size = Size.Empty;
        }

        /// <summary>A key pressed in the Form or any control inside it clicks the item it is the shortcut of.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
            Control target = m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN ? Control.FromChildHandle(m.HWnd) : null;
            if (target == null || m_form == null || !(target == m_form || m_form.Contains(target)))
                return false;
            Keys keys = (Keys)(int)m.WParam | Control.ModifierKeys;
            foreach (BarItem item in Items.OfType<BarItem>())
                if (item.ItemShortcut != null && item.ItemShortcut.Key == keys && item.Enabled && item.Visibility != BarItemVisibility.Never)
                {
                    item.PerformClick();
                    return true;
                }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        internal Image GetImage(int index) { return ImageCollection.GetImageListImage(Images, index); }
    }

    public class BarCollection : List<Bar>
    {
        public void AddRange(Bar[] bars) { base.AddRange(bars); }
    }

    public class BarItems : List<BarItem>
    {
        public void AddRange(BarItem[] items) { base.AddRange(items); }
    }

    /// <summary>The area of a form where bars dock.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl() { Size = Size.Empty; }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public bool MultiLine { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        /// <summary>
        /// The caption and mostRecentlyUsed arguments are dropped even when userDefine includes
        /// Caption, and only Width is taken from userDefine; in DevExpress, such a link shows its
        /// own caption.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
            : this(item, beginGroup)
        {
            if ((userDefine & BarLinkUserDefines.Width) != 0)
                Width = width;
            Visible = visible;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public bool Visible { get; } = true;
        public int Width { get; }
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] links) { base.AddRange(links); }
    }

    public class Bar
    {
        private ToolStrip m_strip;

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public bool Visible { get; set; } = true;
        public BarManager Manager { get; internal set; }

        internal ToolStrip CreateStrip()
        {
            m_strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Fill, CanOverflow = true, ShowItemToolTips = true };
            // Right-aligned items are placed from the right edge inwards: add them last, in reverse order.
            List<ToolStripItem> right = new List<ToolStripItem>();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (!link.Visible)
                    continue;
                link.Item.Manager = Manager;
                List<ToolStripItem> items = new List<ToolStripItem>();
                if (link.BeginGroup)
                    items.Add(link.Item.CreateSeparator());
                items.Add(link.Item.CreateLink(link.Width));
                if (link.Item.Alignment == BarItemLinkAlignment.Right)
                    right.AddRange(items);
                else
                    foreach (ToolStripItem item in items)
                        m_strip.Items.Add(item);
            }
            foreach (ToolStripItem item in Enumerable.Reverse(right))
                m_strip.Items.Add(item);
            return m_strip;
        }
    }

    public abstract class BarItem : Component
    {
        private string m_caption;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility;
        private SuperToolTip m_superTip;
        protected readonly List<ToolStripItem> m_links = new List<ToolStripItem>();
        private readonly List<ToolStripItem> m_separators = new List<ToolStripItem>();

        public string Name { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int ImageIndexDisabled { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public int LargeImageIndexDisabled { get; set; } = -1;
        public Image Glyph { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public string Description { get; set; }
        public BarManager Manager { get; set; }
        public int Width { get; set; }
        public event ItemClickEventHandler ItemClick;

        internal ToolStripItemAlignment ToolStripAlignment
        {
            get { return Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left; }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; UpdateLinks(); }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; UpdateLinks(); }
        }

        public BarItemVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; UpdateLinks(); }
        }

        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            set { m_superTip = value; UpdateLinks(); }
        }

        public void PerformClick()
        {
            // ItemClick gets a null Link here, also for clicks on a tool strip item, while
            // DevExpress passes the link that was clicked.
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, null));
        }

        internal ToolStripItem CreateLink(int width)
        {
            ToolStripItem item = CreateToolStripItem();
            item.Alignment = ToolStripAlignment;
            if (width > 0)
                item.Width = width;
            m_links.Add(item);
            UpdateLinks();
            return item;
        }

        /// <summary>The separator before the item's link; it shows while the item does.</summary>
        internal ToolStripItem CreateSeparator()
        {
            ToolStripSeparator separator = new ToolStripSeparator { Alignment = ToolStripAlignment };
            m_separators.Add(separator);
            return separator;
        }

        protected abstract ToolStripItem CreateToolStripItem();

        /// <summary>Shows the item's current state in its tool strip items.</summary>
        protected virtual void UpdateLinks()
        {
            foreach (ToolStripItem separator in m_separators)
                separator.Visible = m_visibility != BarItemVisibility.Never && m_visibility != BarItemVisibility.OnlyInCustomizing;
            foreach (ToolStripItem item in m_links)
            {
                if (!(item is ToolStripControlHost))
                    item.Text = string.IsNullOrEmpty(m_caption) && IsBlank(Manager?.GetImage(ImageIndex) ?? Glyph) ? SuperTipTitle : m_caption;
                item.Enabled = m_enabled;
                item.Visible = m_visibility != BarItemVisibility.Never && m_visibility != BarItemVisibility.OnlyInCustomizing;
                item.ToolTipText = m_superTip != null && m_superTip.Items.Count > 0 ? m_superTip.ToString() : Hint;
                // ImageIndexDisabled and the large image indexes are never read, so a disabled
                // item keeps its normal picture, where DevExpress shows the disabled one.
                Image image = Manager?.GetImage(ImageIndex) ?? Glyph;
                if (image != null && !IsBlank(image) && PaintStyle != BarItemPaintStyle.Caption)
                {
                    item.Image = image;
                    item.DisplayStyle = string.IsNullOrEmpty(m_caption) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
                }
            }
        }

        /// <summary>The title of the super tip: the text of a button that has neither caption nor picture.</summary>
        private string SuperTipTitle
        {
            get { return m_superTip?.Items.OfType<ToolTipTitleItem>().Select(t => t.Text).FirstOrDefault() ?? Hint; }
        }

        /// <summary>Whether a picture shows nothing (a blank placeholder): then the item shows its text instead.</summary>
        private static bool IsBlank(Image image)
        {
            Bitmap bitmap = image as Bitmap;
            if (bitmap == null)
                return image == null;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, y).A != 0)
                        return false;
            return true;
        }
    }

    public class BarStaticItem : BarItem
    {
        public BorderStyles Border { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public bool AutoSize { get; set; } = true;

        /// <summary>
        /// The label takes none of Border, TextAlignment or AutoSize, which DevExpress applies to a
        /// static item.
        /// </summary>
        protected override ToolStripItem CreateToolStripItem() { return new ToolStripLabel(); }
    }

    public class BarButtonItem : BarItem
    {
        private bool m_down;

        public BarButtonStyle ButtonStyle { get; set; }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler DownChanged;

        public bool Down
        {
            get { return m_down; }
            set
            {
                if (m_down == value)
                    return;
                m_down = value;
                UpdateLinks();
                DownChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        protected override ToolStripItem CreateToolStripItem()
        {
            // A DropDown style gives a plain button with no arrow or menu. GroupIndex and
            // AllowAllUp are never read, so check buttons in one group do not release each other
            // as they do in DevExpress.
            ToolStripButton button = new ToolStripButton();
            button.Click += (s, e) =>
            {
                if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown)
                    Down = !Down;
                PerformClick();
            };
            return button;
        }

        protected override void UpdateLinks()
        {
            base.UpdateLinks();
            foreach (ToolStripButton button in m_links.OfType<ToolStripButton>())
                button.Checked = m_down;
        }
    }

    /// <summary>An editor in a bar: a combo box for a combo repository item, else a text box.</summary>
    public class BarEditItem : BarItem
    {
        private object m_editValue;
        private bool m_setting;

        public RepositoryItem Edit { get; set; }
        public int EditHeight { get; set; }
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                    return;
                m_editValue = value;
                UpdateLinks();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                Edit?.RaiseEditValueChanged(this);
            }
        }

        /// <summary>
        /// Any repository item but a combo box gets a text box, and typed text becomes a string
        /// EditValue, whereas DevExpress hosts the editor of the repository item and keeps its
        /// value type.
        /// </summary>
        protected override ToolStripItem CreateToolStripItem()
        {
            if (Edit is RepositoryItemComboBox)
            {
                // DropDownList accepts only listed values, while a DevExpress combo box editor
                // lets the user type text by default.
                ToolStripComboBox combo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false };
                combo.DropDown += (s, e) => FillCombo(combo);
                combo.SelectedIndexChanged += (s, e) =>
                {
                    if (!m_setting)
                        EditValue = combo.SelectedItem;
                };
                return combo;
            }
            ToolStripTextBox text = new ToolStripTextBox();
            text.TextChanged += (s, e) =>
            {
                if (!m_setting)
                    EditValue = text.Text;
            };
            return text;
        }

        private void FillCombo(ToolStripComboBox combo)
        {
            IList<object> items = ((RepositoryItemComboBox)Edit).Items;
            if (combo.Items.Count == items.Count && items.Select((item, i) => Equals(item, combo.Items[i])).All(x => x))
                return;
            m_setting = true;
            try
            {
                combo.Items.Clear();
                foreach (object item in items)
                    combo.Items.Add(item ?? string.Empty);
                combo.SelectedItem = m_editValue;
            }
            finally
            {
                m_setting = false;
            }
        }

        protected override void UpdateLinks()
        {
            base.UpdateLinks();
            m_setting = true;
            try
            {
                foreach (ToolStripItem item in m_links)
                {
                    if (item is ToolStripComboBox combo)
                    {
                        FillCombo(combo);
                        combo.SelectedItem = m_editValue;
                    }
                    else
                        item.Text = Convert.ToString(m_editValue);
                }
            }
            finally
            {
                m_setting = false;
            }
        }

        /// <summary>The width of the edit's tool strip items.</summary>
        public new int Width
        {
            get { return m_links.Count > 0 ? m_links[0].Width : base.Width; }
            set
            {
                base.Width = value;
                foreach (ToolStripItem item in m_links)
                    item.Width = value;
            }
        }
    }
}
