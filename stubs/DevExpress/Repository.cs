// Stand-in for the DevExpress editors' repository items (DevExpress.XtraEditors.Repository) and their
// settings (DevExpress.XtraEditors.Controls): the settings of the editors that grid columns, bar
// items and editor controls use; the combo boxes keep their items, the image combo box shows the
// icon and description of a value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Most settings here are plain properties that nothing in this file reads. The working parts
    /// are the value look-ups behind GetDisplayText and GetDisplayImage, and the editor-name lookup
    /// in RepositoryItemCollection.Add.
    /// </summary>
    public enum ButtonPredefines { Ellipsis, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear, Separator, Glyph, SpinUp, SpinDown, SpinRight, SpinLeft, Combo, DropDown }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Combo) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) { base.AddRange(buttons); }
    }

    public class ComboBoxItemCollection : List<object>
    {
        public void AddRange(object[] items) { base.AddRange(items); }
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing here, and adding or removing items never raises
        /// CollectionChanged; only RaiseChanged does. The real collection raises the event when its
        /// items change and holds it back between BeginUpdate and EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public event EventHandler CollectionChanged;
        internal void RaiseChanged() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, imageIndex, imageIndex) { }
        public ImageComboBoxItem(object value) : this(Convert.ToString(value), value, -1) { }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] items) { base.AddRange(items); }
        public void Add(string description, object value, int imageIndex) { Add(new ImageComboBoxItem(description, value, imageIndex)); }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        public ImageComboBoxItem GetItem(object value)
        {
            return this.FirstOrDefault(item => Equals(item.Value, value)
                || (item.Value != null && value != null && item.Value.ToString() == value.ToString()));
        }
    }

    /// <summary>The editors' texts; a program puts its own localizer in Active.</summary>
    public class Localizer
    {
        private static Localizer s_active = new Localizer();

        public static Localizer Active
        {
            get { return s_active; }
            set { s_active = value ?? new Localizer(); }
        }

        public virtual string Language { get { return "English"; } }

        public virtual string GetLocalizedString(StringId id) { return id.ToString(); }
    }

    public enum StringId { OK, Cancel, CaptionError, None, DateEditToday, DateEditClear, NavigatorTextStringFormat }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public object MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        public bool ReadOnly { get; set; }
        public bool AutoHeight { get; set; } = true;
        public string NullText { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public object Tag { get; set; }
        public Control OwnerEdit { get; internal set; }
        public event EventHandler EditValueChanged;
        public event EventHandler Click;

        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseClick(object sender) { Click?.Invoke(sender, EventArgs.Empty); }

        /// <summary>The text this editor shows for a value; null to use its display format.</summary>
        public virtual string GetDisplayText(object value) { return null; }

        /// <summary>The image this editor shows beside a value, if any.</summary>
        public virtual Image GetDisplayImage(object value) { return null; }

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
        public char PasswordChar { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public Size PopupFormSize { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool CloseUpKey { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;
        public bool Sorted { get; set; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }

        public override string GetDisplayText(object value)
        {
            ImageComboBoxItem item = Items.GetItem(value);
            return item == null ? null : item.Description;
        }

        public override Image GetDisplayImage(object value)
        {
            ImageComboBoxItem item = Items.GetItem(value);
            return item == null ? null : ImageCollection.GetImageListImage(SmallImages, item.ImageIndex);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; }
        public bool WordWrap { get; set; } = true;
        public int LinesCount { get; set; }
    }

    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public ScrollBars ScrollBars { get; set; }
        public bool ShowIcon { get; set; } = true;
        public bool WordWrap { get; set; } = true;
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { DisplayFormat.FormatString = "d"; }
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit() { DisplayFormat.FormatString = "T"; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public int CheckStyle { get; set; }

        public override string GetDisplayText(object value)
        {
            // Only two states are shown here: ValueGrayed, like any other value that is not
            // ValueChecked, gives the empty box. The real check editor draws an indeterminate
            // state when AllowGrayed is set.
            return Equals(value, ValueChecked) ? "\u2611" : "\u2610";
        }
    }

    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;

        public override string GetDisplayText(object value) { return value is Image ? string.Empty : null; }
        public override Image GetDisplayImage(object value) { return value as Image; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;

        public override string GetDisplayText(object value) { return value is Image ? string.Empty : null; }
        public override Image GetDisplayImage(object value) { return value as Image; }
    }

    /// <summary>A look-up: shows the DisplayMember of the row of DataSource whose ValueMember is the value.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }

        public override string GetDisplayText(object value)
        {
            IList rows = XtraGrid.Views.Base.ColumnView.ResolveList(DataSource);
            if (rows == null || value == null || string.IsNullOrEmpty(ValueMember))
                return null;
            foreach (object row in rows)
                if (Equals(XtraGrid.Views.Base.ColumnView.GetFieldValue(row, ValueMember), value))
                    return Convert.ToString(string.IsNullOrEmpty(DisplayMember) ? row : XtraGrid.Views.Base.ColumnView.GetFieldValue(row, DisplayMember));
            return NullText;
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        public XtraGrid.Views.Grid.GridView View { get; set; }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { base.AddRange(items); }

        /// <summary>Adds a new item of the editor named (e.g. "TextEdit") and returns it.</summary>
        public RepositoryItem Add(string editorName)
        {
            Type type = typeof(RepositoryItem).Assembly.GetType("DevExpress.XtraEditors.Repository.RepositoryItem" + editorName)
                ?? typeof(RepositoryItemTextEdit);
            RepositoryItem item = (RepositoryItem)Activator.CreateInstance(type);
            Add(item);
            return item;
        }
    }
}
