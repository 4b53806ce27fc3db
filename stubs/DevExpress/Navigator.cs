// Stand-in for the DevExpress WinForms picture editor and data navigator (DevExpress.XtraEditors.PictureEdit,
// DataNavigator and its buttons), as plain WinForms controls. Not DevExpress's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Shows an image, shrunk to fit (Squeeze) and centred, or the null text when there is none. It takes the focus on a click.</summary>
    public class PictureEdit : BaseEdit
    {
        public PictureEdit() : base(new RepositoryItemPictureEdit(), new PictureSurface())
        {
            ((PictureSurface)Inner).Owner = this;
            Inner.MouseDown += (s, e) => { Inner.Focus(); OnMouseDown(e); };
        }

        public RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)PropertiesItem; } }

        public Image Image
        {
            get { return EditValue as Image; }
            set { EditValue = value; }
        }

        protected override void ShowValue()
        {
            Inner.Invalidate();
        }

        private class PictureSurface : Control
        {
            public PictureEdit Owner;

            public PictureSurface()
            {
                SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
                TabStop = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                RepositoryItemPictureEdit properties = Owner.Properties;
                Color back = properties.Appearance.BackColor;
                e.Graphics.Clear(back.IsEmpty ? SystemColors.Window : back);
                Image image = Owner.Image;
                if (image == null)
                {
                    string text = Owner.NullText ?? properties.NullText;
                    TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, SystemColors.WindowText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                    return;
                }
                // Every size mode but Clip keeps the image's proportions here, so Stretch draws
                // like Zoom. In DevExpress, Stretch fills the whole editor and may distort the
                // image.
                float scale = properties.SizeMode == PictureSizeMode.Clip ? 1f
                    : Math.Min((float)ClientSize.Width / image.Width, (float)ClientSize.Height / image.Height);
                if (properties.SizeMode == PictureSizeMode.Squeeze) scale = Math.Min(1f, scale);
                int width = (int)(image.Width * scale), height = (int)(image.Height * scale);
                e.Graphics.DrawImage(image, (ClientSize.Width - width) / 2, (ClientSize.Height - height) / 2, width, height);
                if (Focused) ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
            }

            protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
            protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
        }

        /// <summary>The text shown without an image (else Properties.NullText).</summary>
        public string NullText { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButtonBase button)
        {
            Button = button;
        }

        public NavigatorButtonBase Button { get; private set; }
        /// <summary>Set by a handler that did the button's work itself.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Moves through the rows of its data source: first, page back, back, forward, page forward, last, then its custom buttons, and "Record n of m".</summary>
    public class DataNavigator : Control
    {
        private readonly FlowLayoutPanel m_panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Margin = Padding.Empty };
        private readonly System.Windows.Forms.Label m_text = new System.Windows.Forms.Label { AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(4, 3, 0, 0) };
        private readonly ToolTip m_toolTip = new ToolTip();
        private object m_dataSource;
        /// <summary>
        /// The navigator alone keeps this position. DevExpress's navigator takes it from the form's
        /// binding context, so controls bound to the same source move with it. In this stub they do
        /// not.
        /// </summary>
        private int m_position;

        public DataNavigator()
        {
            Buttons = new NavigatorButtons(this);
            Controls.Add(m_panel);
            Size = new Size(250, 24);
            Rebuild();
        }

        public NavigatorButtons Buttons { get; private set; }
        public string TextStringFormat { get; set; } = "Record {0} of {1}";
        public bool ShowToolTips { get; set; } = true;
        public event EventHandler PositionChanged;
        public event NavigatorButtonClickEventHandler ButtonClick;

        /// <summary>A list or list source (such as an XPO server collection); the position goes back to 0.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_position = 0;
                UpdateState();
                OnPositionChanged();
            }
        }

        public int Position
        {
            get { return m_position; }
            set
            {
                int position = Math.Max(0, Math.Min(value, Count - 1));
                if (position == m_position) return;
                m_position = position;
                UpdateState();
                OnPositionChanged();
            }
        }

        private int Count
        {
            get
            {
                IList list = m_dataSource as IList ?? (m_dataSource is IListSource ? ((IListSource)m_dataSource).GetList() : null);
                return list != null ? list.Count : 0;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int width = 0;
            foreach (Control control in m_panel.Controls)
                width += (control.AutoSize ? control.PreferredSize.Width : control.Width) + control.Margin.Horizontal;
            return new Size(Math.Max(width + 4, proposedSize.Width), 19);
        }

        private void OnPositionChanged()
        {
            if (PositionChanged != null) PositionChanged(this, EventArgs.Empty);
        }

        /// <summary>Lays out the buttons anew (after a button was added or shown).</summary>
        internal void Rebuild()
        {
            if (Buttons == null) return;
            m_panel.Controls.Clear();
            foreach (NavigatorButtonBase button in Buttons.All)
            {
                if (!button.Visible) continue;
                if (button.Control == null)
                {
                    NavigatorButtonBase target = button;
                    button.Control = new Button { Size = new Size(20, 19), Margin = new Padding(1, 0, 0, 0), Padding = Padding.Empty, FlatStyle = FlatStyle.Flat, Font = new Font(FontFamily.GenericSansSerif, 7f), ForeColor = SystemColors.Control };
                    button.Control.Click += (s, e) => OnButton(target);
                    // The symbol is drawn over the (possibly blank) picture.
                    button.Control.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, ((Button)s).Text, ((Button)s).Font,
                        ((Button)s).ClientRectangle, ((Button)s).Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                button.Control.Image = button.GetImage(Buttons);
                button.Control.Text = button is NavigatorCustomButton && !string.IsNullOrEmpty(button.Hint) ? button.Hint.Substring(0, 1) : button.Symbol;
                button.Control.Enabled = button.Enabled && Enabled;
                m_toolTip.SetToolTip(button.Control, ShowToolTips ? button.Hint : null);
                m_panel.Controls.Add(button.Control);
            }
            m_panel.Controls.Add(m_text);
            UpdateState();
        }

        /// <summary>
        /// Only the record text is updated here. No button is disabled at the first or last record,
        /// as DevExpress does. A click there still raises ButtonClick, and Position then clamps the
        /// result.
        /// </summary>
        private void UpdateState()
        {
            int count = Count;
            m_text.Text = string.Format(TextStringFormat ?? "{0} / {1}", count == 0 ? 0 : m_position + 1, count);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Rebuild();
        }

        private void OnButton(NavigatorButtonBase button)
        {
            NavigatorButtonClickEventArgs e = new NavigatorButtonClickEventArgs(button);
            if (ButtonClick != null) ButtonClick(this, e);
            if (e.Handled || button.Move == null) return;
            Position = button.Move(m_position, Count, Buttons.PageRecordCount);
        }
    }

    public class NavigatorButtons
    {
        private readonly DataNavigator m_owner;

        internal NavigatorButtons(DataNavigator owner)
        {
            m_owner = owner;
            First = new NavigatorButton(owner, "|<", (p, c, n) => 0);
            PrevPage = new NavigatorButton(owner, "<<", (p, c, n) => p - n);
            Prev = new NavigatorButton(owner, "<", (p, c, n) => p - 1);
            Next = new NavigatorButton(owner, ">", (p, c, n) => p + 1);
            NextPage = new NavigatorButton(owner, ">>", (p, c, n) => p + n);
            Last = new NavigatorButton(owner, ">|", (p, c, n) => c - 1);
            // The editing buttons are hidden and have no move in this stub, so a click only raises
            // ButtonClick. DevExpress uses them to add, remove and edit records of the data
            // source.
            Append = new NavigatorButton(owner, "+", null) { Visible = false };
            Remove = new NavigatorButton(owner, "-", null) { Visible = false };
            Edit = new NavigatorButton(owner, "e", null) { Visible = false };
            EndEdit = new NavigatorButton(owner, "v", null) { Visible = false };
            CancelEdit = new NavigatorButton(owner, "x", null) { Visible = false };
            CustomButtons = new NavigatorCustomButtons(owner);
            DefaultImageList = new ImageCollection();
        }

        public NavigatorButton First { get; private set; }
        public NavigatorButton PrevPage { get; private set; }
        public NavigatorButton Prev { get; private set; }
        public NavigatorButton Next { get; private set; }
        public NavigatorButton NextPage { get; private set; }
        public NavigatorButton Last { get; private set; }
        public NavigatorButton Append { get; private set; }
        public NavigatorButton Remove { get; private set; }
        public NavigatorButton Edit { get; private set; }
        public NavigatorButton EndEdit { get; private set; }
        public NavigatorButton CancelEdit { get; private set; }
        public NavigatorCustomButtons CustomButtons { get; private set; }
        /// <summary>The images of the built-in buttons (none here: they show their symbols).</summary>
        public object DefaultImageList { get; private set; }
        /// <summary>The images of the custom buttons, by their ImageIndex.</summary>
        public object ImageList { get; set; }
        public int PageRecordCount { get; set; } = 10;

        internal IEnumerable<NavigatorButtonBase> All
        {
            get
            {
                foreach (NavigatorButtonBase button in new NavigatorButtonBase[] { First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit })
                    yield return button;
                foreach (NavigatorButtonBase button in CustomButtons)
                    yield return button;
            }
        }
    }

    public abstract class NavigatorButtonBase
    {
        private readonly DataNavigator m_owner;
        private bool m_visible = true;
        private bool m_enabled = true;

        protected NavigatorButtonBase(DataNavigator owner, string symbol, Func<int, int, int, int> move)
        {
            m_owner = owner;
            Symbol = symbol;
            Move = move;
        }

        internal string Symbol { get; private set; }
        internal Func<int, int, int, int> Move { get; private set; }
        internal Button Control { get; set; }
        private string m_hint;

        public string Hint
        {
            get { return m_hint; }
            set { m_hint = value; m_owner.Rebuild(); }
        }

        public int ImageIndex { get; set; } = -1;

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; m_owner.Rebuild(); }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; m_owner.Rebuild(); }
        }

        internal Image GetImage(NavigatorButtons buttons)
        {
            return ImageIndex < 0 ? null : ImageCollection.GetImageListImage(buttons.ImageList, ImageIndex);
        }
    }

    public class NavigatorButton : NavigatorButtonBase
    {
        internal NavigatorButton(DataNavigator owner, string symbol, Func<int, int, int, int> move) : base(owner, symbol, move) { }
    }

    public class NavigatorCustomButton : NavigatorButtonBase
    {
        internal NavigatorCustomButton(DataNavigator owner) : base(owner, "?", null) { }
    }

    public class NavigatorCustomButtons : List<NavigatorCustomButton>
    {
        private readonly DataNavigator m_owner;

        internal NavigatorCustomButtons(DataNavigator owner)
        {
            m_owner = owner;
        }

        public NavigatorCustomButton Add()
        {
            NavigatorCustomButton button = new NavigatorCustomButton(m_owner);
            Add(button);
            m_owner.Rebuild();
            return button;
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>Mouse arguments a handler can mark as handled, so that the control does no more with the click.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }

        public bool Handled { get; set; }

        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e);
        }
    }
}
