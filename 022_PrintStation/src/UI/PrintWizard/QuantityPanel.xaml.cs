/*
 * Wraps two numeric spin controls, one for identical copies and one for serialized labels, and
 * exposes their values, row visibility and validity. A value-changed hook on each spinner sets
 * CopiesChanged. Any change marks the panel, whether the user edits a spinner or code sets
 * IdenticalCopies or SerializedCopies. The validity checks treat a hidden row or a disabled panel
 * as valid.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PrintStation.UI.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>The number of identical copies and of serialized labels to print.</summary>
    public partial class QuantityPanel : UserControl
    {
        public QuantityPanel()
        {
            InitializeComponent();
            // A single descriptor for the shared ValueProperty serves both spinners, because
            // AddValueChanged ties the handler to each instance separately.
            DependencyPropertyDescriptor value = DependencyPropertyDescriptor.FromProperty(NumericSpinControl.ValueProperty, typeof(NumericSpinControl));
            value.AddValueChanged(_identicalCopies, (s, e) => CopiesChanged = true);
            value.AddValueChanged(_serializedCopies, (s, e) => CopiesChanged = true);
        }

        public int IdenticalCopies
        {
            get { return _identicalCopies.Value; }
            set { _identicalCopies.Value = value; }
        }

        public int SerializedCopies
        {
            get { return _serializedCopies.Value; }
            set { _serializedCopies.Value = value; }
        }

        /// <summary>Set when either count changes; the wizard clears it after loading the document's counts.</summary>
        public bool CopiesChanged { get; set; }

        public bool HideIdenticalCopies
        {
            get { return _identicalCopiesRow.Visibility != Visibility.Visible; }
            // Collapsed, rather than Hidden, removes the row from the layout. The getter counts
            // any state other than Visible as hidden.
            set { _identicalCopiesRow.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
        }

        public bool HideSerializedCopies
        {
            get { return _serializedCopiesRow.Visibility != Visibility.Visible; }
            set { _serializedCopiesRow.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>A hidden count is not printed with, so it is always valid.</summary>
        public bool IsIdenticalCopiesValid()
        {
            // This short-circuits, so the spinner's own check runs only when its row is shown and
            // the panel is enabled.
            return HideIdenticalCopies || !IsEnabled || _identicalCopies.IsValid();
        }

        public bool IsSerializedCopiesValid()
        {
            return HideSerializedCopies || !IsEnabled || _serializedCopies.IsValid();
        }

        public void FocusIdenticalCopies()
        {
            _identicalCopies.Focus();
        }

        public void FocusSerializedCopies()
        {
            _serializedCopies.Focus();
        }
    }
}
