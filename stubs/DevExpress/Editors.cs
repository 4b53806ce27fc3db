// Stand-in for the DevExpress editors (DevExpress.XtraEditors): each editor is a WinForms control
// around a plain one (text box, combo box, date/time picker, button, check box) with its settings in
// Properties (a repository item); the filter control is a text box for a criteria expression.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
    }

    public class XtraForm : Form
    {
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
    }

    public class StyleController : Component
    {
    }

    /// <summary>An editor: a control around an inner WinForms control, with its value in EditValue.</summary>
    public abstract class BaseEdit : Control
    {
        private object m_editValue;
        private SuperToolTip m_superTip;
        private readonly ToolTip m_toolTip = new ToolTip();
        protected bool m_setting;

        protected BaseEdit(RepositoryItem properties, Control inner)
        {
            PropertiesItem = properties;
            Inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            Size = new Size(100, 20);
            properties.OwnerEdit = this;
            inner.Enter += (s, e) => OnEnter(e);
            inner.Leave += (s, e) => OnLeave(e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
        }

        protected RepositoryItem PropertiesItem { get; }
        protected Control Inner { get; }
        /// <summary>
        /// The controller is only stored and nothing is styled from it in this stub, unlike
        /// DevExpress, where the controller's appearance is applied to the editor.
        /// </summary>
        public object StyleController { get; set; }
        public event EventHandler EditValueChanged;

        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            // The super tip appears as an ordinary WinForms tooltip of its ToString text, not as
            // the rich DevExpress super tooltip with title and sections.
            set { m_superTip = value; m_toolTip.SetToolTip(Inner, value?.ToString()); }
        }

        public string ToolTip
        {
            get { return m_toolTip.GetToolTip(Inner); }
            set { m_toolTip.SetToolTip(Inner, value); }
        }

        public virtual object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                    return;
                m_editValue = value;
                if (!m_setting)
                    ShowValue();
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            PropertiesItem.RaiseEditValueChanged(this);
        }

        /// <summary>Sets EditValue from the inner control.</summary>
        protected void TakeValue(object value)
        {
            m_setting = true;
            try { EditValue = value; }
            finally { m_setting = false; }
        }

        /// <summary>Shows EditValue in the inner control.</summary>
        protected abstract void ShowValue();

        public override string Text
        {
            get { return Inner.Text; }
            set { Inner.Text = value; }
        }

        public bool ReadOnly
        {
            get { return PropertiesItem.ReadOnly; }
            // Read-only is shown by disabling every inner control except a text box, so a check
            // box or picker greys out and takes no focus, whereas a DevExpress read-only editor
            // stays enabled and only refuses edits.
            set { PropertiesItem.ReadOnly = value; Inner.Enabled = !value || Inner is TextBoxBase; }
        }
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(new RepositoryItemTextEdit(), new TextBox()) { }

        protected TextEdit(RepositoryItem properties, Control inner) : base(properties, inner)
        {
            if (inner is TextBox box)
                box.TextChanged += (s, e) => TakeValue(box.Text);
        }

        public RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)PropertiesItem; } }

        protected override void ShowValue() { Inner.Text = Properties.DisplayFormat.GetDisplayText(EditValue); }

        public void SelectAll() { (Inner as TextBox)?.SelectAll(); }
    }

    public class ButtonEdit : TextEdit
    {
        /// <summary>
        /// A plain text box with no buttons drawn, whereas a DevExpress ButtonEdit shows the
        /// buttons of its Properties beside the text.
        /// </summary>
        public ButtonEdit() : this(new RepositoryItemButtonEdit(), new TextBox()) { }
        protected ButtonEdit(RepositoryItem properties, Control inner) : base(properties, inner) { }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)PropertiesItem; } }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : this(new RepositoryItemMemoEdit()) { }

        private MemoEdit(RepositoryItemMemoEdit properties)
            : base(properties, new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical })
        {
        }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)PropertiesItem; } }
    }

    /// <summary>A drop-down list of Properties.Items (or a text box with a list when text editing is allowed).</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        public ComboBoxEdit() : this(new RepositoryItemComboBox()) { }

        protected ComboBoxEdit(RepositoryItemComboBox properties) : base(properties, new ComboBox())
        {
            Combo.DropDown += (s, e) => SyncItems();
            Combo.SelectedIndexChanged += (s, e) =>
            {
                if (m_setting)
                    return;
                TakeValue(Combo.SelectedItem);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            };
            HandleCreated += (s, e) => SyncItems();
        }

        private ComboBox Combo { get { return (ComboBox)Inner; } }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)PropertiesItem; } }
        public event EventHandler SelectedIndexChanged;

        /// <summary>Shows the current Properties.Items in the combo box.</summary>
        private void SyncItems()
        {
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            List<object> items = Properties.Items;
            if (Combo.Items.Count == items.Count && items.Select((item, i) => Equals(item ?? string.Empty, Combo.Items[i])).All(x => x))
                return;
            bool setting = m_setting;
            m_setting = true;
            try
            {
                Combo.Items.Clear();
                foreach (object item in items)
                    Combo.Items.Add(item ?? string.Empty);
                Combo.SelectedIndex = EditValue == null ? -1 : items.IndexOf(EditValue);
            }
            finally
            {
                m_setting = setting;
            }
        }

        public int SelectedIndex
        {
            get { return EditValue == null ? -1 : Properties.Items.IndexOf(EditValue); }
            set
            {
                object item = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
                if (Equals(item, EditValue))
                    return;
                EditValue = item;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object SelectedItem
        {
            get { return EditValue; }
            set { SelectedIndex = Properties.Items.IndexOf(value); }
        }

        protected override void ShowValue()
        {
            bool setting = m_setting;
            m_setting = true;
            try
            {
                SyncItems();
                int index = EditValue == null ? -1 : Properties.Items.IndexOf(EditValue);
                Combo.SelectedIndex = index;
                if (index < 0 && Combo.DropDownStyle == ComboBoxStyle.DropDown)
                    Combo.Text = Convert.ToString(EditValue);
            }
            finally
            {
                m_setting = setting;
            }
        }
    }

    /// <summary>
    /// Behaves as a plain combo box here, with no images beside the items, unlike the DevExpress
    /// image combo box.
    /// </summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
    }

    /// <summary>A date picker; DateTime is the date shown.</summary>
    public class DateEdit : ButtonEdit
    {
        public DateEdit() : base(new RepositoryItemDateEdit(), new DateTimePicker { Format = DateTimePickerFormat.Short })
        {
            Picker.ValueChanged += (s, e) => TakeValue(Picker.Value);
        }

        private DateTimePicker Picker { get { return (DateTimePicker)Inner; } }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)PropertiesItem; } }

        public DateTime DateTime
        {
            get { return EditValue is DateTime value ? value : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override void ShowValue()
        {
            // A null or out-of-range EditValue leaves the picker showing its previous date,
            // whereas a DevExpress DateEdit shows empty text for null.
            if (EditValue is DateTime value && value >= Picker.MinDate && value <= Picker.MaxDate)
                Picker.Value = value;
        }
    }

    /// <summary>A time picker; Time is the time shown (on some date).</summary>
    public class TimeEdit : ButtonEdit
    {
        public TimeEdit() : base(new RepositoryItemTimeEdit(), new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true })
        {
            Picker.ValueChanged += (s, e) => TakeValue(Picker.Value);
        }

        private DateTimePicker Picker { get { return (DateTimePicker)Inner; } }
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)PropertiesItem; } }

        public DateTime Time
        {
            get { return EditValue is DateTime value ? value : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override void ShowValue()
        {
            // As with DateEdit, a null EditValue keeps the last time shown rather than clearing
            // the editor.
            if (EditValue is DateTime value && value >= Picker.MinDate && value <= Picker.MaxDate)
                Picker.Value = value;
        }
    }

    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : base(new RepositoryItemCheckEdit(), new CheckBox())
        {
            Box.CheckedChanged += (s, e) =>
            {
                TakeValue(Box.Checked);
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        private CheckBox Box { get { return (CheckBox)Inner; } }
        public RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)PropertiesItem; } }
        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return Box.Checked; }
            set { Box.Checked = value; }
        }

        protected override void ShowValue() { Box.Checked = Equals(EditValue, true); }

        public override string Text
        {
            get { return Box.Text; }
            set { Box.Text = value; }
        }
    }

    public class SimpleButton : Button
    {
        private SuperToolTip m_superTip;
        private readonly ToolTip m_toolTip = new ToolTip();

        public object StyleController { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();

        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            set { m_superTip = value; m_toolTip.SetToolTip(this, value?.ToString()); }
        }
    }

    public class LabelControl : Label
    {
        /// <summary>
        /// Settings made here are only stored and are not applied to the label's font or colours in
        /// this stub, unlike DevExpress.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class PanelControl : Panel
    {
        /// <summary>
        /// Hides Panel.BorderStyle and is only stored, so no border is drawn from it, unlike
        /// DevExpress, which draws the chosen border.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
    }

    /// <summary>
    /// The filter editor of a grid: here a text box in which the user writes the criteria expression
    /// itself (e.g. <c>[Text] Like '%paper%'</c>); FilterString is that text.
    /// </summary>
    public class FilterControl : Control
    {
        private readonly TextBox m_text = new TextBox { Multiline = true, AutoSize = false, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        private string m_filterString = string.Empty;

        public FilterControl()
        {
            Controls.Add(m_text);
            m_text.TextChanged += (s, e) => m_filterString = m_text.Text;
            m_text.Enter += (s, e) => OnEnter(e);
            m_text.Leave += (s, e) => OnLeave(e);
        }

        public Control SourceControl { get; set; }
        /// <summary>
        /// This and the next flag are only stored and change nothing in the text box, unlike the
        /// DevExpress filter editor, where they show or hide icons in its tree.
        /// </summary>
        public bool ShowGroupCommandsIcon { get; set; }
        public bool ShowOperandTypeIcon { get; set; }
        public event EventHandler FilterChanged;

        public string FilterString
        {
            get { return m_filterString; }
            set
            {
                m_filterString = value ?? string.Empty;
                if (m_text.Text != m_filterString)
                    m_text.Text = m_filterString;
            }
        }

        /// <summary>Lays the text box out anew when shown: it fills the control sized while hidden.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                PerformLayout();
        }

        /// <summary>Takes the typed expression as the filter and says so.</summary>
        public void ApplyFilter()
        {
            // Only the stored string changes and FilterChanged fires; SourceControl is not
            // touched, whereas the DevExpress ApplyFilter applies the criteria to the control set
            // as SourceControl.
            m_filterString = m_text.Text;
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SplitContainerControl : SplitContainer
    {
        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set { if (value > 0) SplitterDistance = value; }
        }

        public SplitterPanel Panel1Control { get { return Panel1; } }
        public SplitterPanel Panel2Control { get { return Panel2; } }
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public enum EditHitTest { None, Button, Text }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}
