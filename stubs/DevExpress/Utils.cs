// Stand-in for DevExpress.Utils (formats, image collections, super tooltips, tooltip controller,
// popup menus) of the DevExpress WinForms controls: plain classes over WinForms and System.Drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Most settings here are inert properties. The working parts are value formatting, image
    /// lookup by index, tooltip text joining and a popup menu built as a ContextMenuStrip.
    /// </summary>
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum Locations { Default, Top, Bottom, Left, Right }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum ToolTipType { Default, Standard, SuperTip }

    /// <summary>How a value is shown: an ICustomFormatter in Format, else String.Format with FormatString.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;
        public IFormatProvider Format { get; set; }
        public bool IsEmpty { get { return string.IsNullOrEmpty(FormatString) && Format == null; } }

        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (Format != null && Format.GetFormat(typeof(ICustomFormatter)) is ICustomFormatter custom)
                return custom.Format(FormatString, value, Format);
            if (string.IsNullOrEmpty(FormatString))
                return Convert.ToString(value);
            if (value is IFormattable formattable && FormatString.IndexOf('{') < 0)
                return formattable.ToString(FormatString, null);
            try { return string.Format(FormatString.IndexOf('{') < 0 ? "{0:" + FormatString + "}" : FormatString, value); }
            catch (FormatException) { return Convert.ToString(value); }
        }
    }

    /// <summary>Images by index, filled by AddImage (the designer's image stream may be empty).</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }

        public Images Images { get; } = new Images();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }

        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(Images); }
            set
            {
                if (value != null)
                    foreach (Image image in value.Images)
                        Images.Add(image);
            }
        }

        public void AddImage(Image image) { Images.Add(image); }
        public void Clear() { Images.Clear(); }
        /// <summary>
        /// The name is dropped here, so images cannot be found by name later as they can in the
        /// real collection.
        /// </summary>
        public void AddImage(Image image, string name) { Images.Add(image); }
        public void BeginInit() { }
        public void EndInit() { }

        public static Image GetImageListImage(object images, int index)
        {
            if (images is ImageCollection collection)
                return index >= 0 && index < collection.Images.Count ? collection.Images[index] : null;
            if (images is ImageList list)
                return index >= 0 && index < list.Images.Count ? list.Images[index] : null;
            return null;
        }
    }

    public class Images : List<Image>
    {
        public void AddRange(Image[] images) { base.AddRange(images); }
    }

    /// <summary>The serialized images of an ImageCollection in a form's resources.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(IEnumerable<Image> images) { Images = new List<Image>(images); }
        public List<Image> Images { get; }
    }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public bool AllowHtmlText { get; set; }
        public int MaxWidth { get; set; }

        /// <summary>The tip's texts, one a line.</summary>
        public override string ToString()
        {
            List<string> lines = new List<string>();
            foreach (BaseToolTipItem item in Items)
                if (item is ToolTipItem tip && !string.IsNullOrEmpty(tip.Text))
                    lines.Add(tip.Text);
                else if (item is ToolTipTitleItem title && !string.IsNullOrEmpty(title.Text))
                    lines.Add(title.Text);
            return string.Join(Environment.NewLine, lines);
        }
    }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public void Add(string text) { Add(new ToolTipItem { Text = text }); }
        public void AddTitle(string text) { Add(new ToolTipTitleItem { Text = text }); }
    }

    public abstract class BaseToolTipItem
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; }
        public int LeftIndent { get; set; }
        public Image Image { get; set; }
    }

    public class ToolTipTitleItem : BaseToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class ToolTipSeparatorItem : BaseToolTipItem
    {
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public object Object { get; }
        public string Text { get; set; }
        public SuperToolTip SuperTip { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point point)
        {
            SelectedControl = control;
            ControlMousePosition = point;
        }

        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }

    /// <summary>Asks its handler for the tooltip of the point under the mouse in a control.</summary>
    public class ToolTipController : Component
    {
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public ToolTipType ToolTipType { get; set; }
        public bool AllowHtmlText { get; set; }

        /// <summary>
        /// Nothing here calls this on hover or shows a tip, so the host must raise it. The real
        /// controller asks for and shows tooltips for its controls by itself.
        /// </summary>
        public void RaiseGetActiveObjectInfo(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            GetActiveObjectInfo?.Invoke(this, e);
        }
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }

        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public Keys Shortcut { get; set; }
        public object Tag { get; set; }
        public event EventHandler Click;

        public void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
    }

    /// <summary>A popup menu, shown as a ContextMenuStrip.</summary>
    public class DXPopupMenu : DXMenuItem
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        public void Show(Control control, Point point)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (DXMenuItem item in Items)
            {
                if (!item.Visible)
                    continue;
                if (item.BeginGroup && strip.Items.Count > 0)
                    strip.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem shown = new ToolStripMenuItem(item.Caption, item.Image, (s, e) => item.PerformClick());
                shown.Enabled = item.Enabled;
                strip.Items.Add(shown);
            }
            strip.Closed += (s, e) => control.BeginInvoke((Action)strip.Dispose);
            strip.Show(control, point);
        }
    }
}
