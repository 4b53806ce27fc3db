/*
 * An integer entry box built from a text box and a spinner, with Value and its limits held as
 * dependency properties that the XAML binds to through the control's own DataContext. Typing and
 * pasting admit digits only, and typed text reaches Value when the text box loses focus, where it
 * is kept only inside MinimumValue..MaximumValue. Arrow keys and spinner moves step Value by one
 * within the same limits. _skipValueChangeEvent stops the code's own writes to the spinner from
 * being handled as user moves.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.Controls
{
    /// <summary>
    /// Interaction logic for NumericSpinControl.xaml
    /// </summary>
    public partial class NumericSpinControl : UserControl
    {
        #region Value Dependency Property
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
                        "Value",
                        typeof(int),
                        typeof(NumericSpinControl),
                        new FrameworkPropertyMetadata(1));

        /// <summary>
        /// Setting Value from code is not clamped; only the key, spinner and focus-loss paths check
        /// MinimumValue..MaximumValue, and IsValid reports a Value outside them.
        /// </summary>
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region MaxLength Dependency Property
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register(
                        "MaxLength",
                        typeof(int),
                        typeof(NumericSpinControl),
                        new FrameworkPropertyMetadata(4));

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }
        #endregion

        #region MaximumValue Dependency Property
        /// <summary>
        /// MaximumValue, MinimumValue and Value all default to 1, so until a host widens the range
        /// no step moves Value and only 1 passes the range checks.
        /// </summary>
        public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register(
                        "MaximumValue",
                        typeof(int),
                        typeof(NumericSpinControl),
                        new FrameworkPropertyMetadata(1));

        public int MaximumValue
        {
            get { return (int)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }
        #endregion

        #region MinimumValue Dependency Property
        public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.Register(
                        "MinimumValue",
                        typeof(int),
                        typeof(NumericSpinControl),
                        new FrameworkPropertyMetadata(1));

        public int MinimumValue
        {
            get { return (int)GetValue(MinimumValueProperty); }
            set { SetValue(MinimumValueProperty, value); }
        }
        #endregion

        #region Members
        /// <summary>
        /// Set just before the code writes the spinner's value, so that the ValueChanged event
        /// raised by that write is ignored once; the handler clears it on that event.
        /// </summary>
        private bool _skipValueChangeEvent = false;
        #endregion

        #region Construction
        public NumericSpinControl()
        {
            InitializeComponent();

            // Bind value in dependency property
            this._mainGrid.DataContext = this;
        }
        #endregion

        #region Property
        private int SpinnerValue
        {
            get
            {
                return (int)this._spinner.Value;
            }
            set
            {
                this._spinner.Value = value;
            }
        }
        #endregion

        #region Event handlers
        private void NumbersOnly_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Handled input never reaches the text box, so any non-digit, including a minus sign,
            // is blocked and negative numbers cannot be typed.
            e.Handled = !IsTextAllowed(e.Text); 
            base.OnPreviewTextInput(e); ;
        }

        private void NumbersOnly_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Only string data made wholly of digits may be pasted; data in any other format
            // cancels the paste.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!this.IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        private void NumericSpinControl_PreviewGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Reacts only when the control itself gets focus, not a child, and moves focus to the
            // text box with its text selected so typing replaces it.
            if (e.OriginalSource == sender)
            {
                _textNumber.Focus();
                _textNumber.SelectAll();
                e.Handled = true;
            }
        }

        private void NumericSpinControl_Loaded(object sender, RoutedEventArgs e)
        {
            bool enabled = (bool)this.GetValue(UserControl.IsEnabledProperty);

            _textNumber.Text = (enabled) ? Value.ToString() : "";
        }

        private void TextNumber_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (e.OriginalSource == sender)
            {
                _textNumber.SelectAll();
                e.Handled = true;
            }
        }

        private void TextNumber_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Up and Down step Value within the limits and are marked handled so they go no
            // further; neither the text box's Text nor the spinner is written here.
            if (e.Key == System.Windows.Input.Key.Up)
            {
                if (Value < MaximumValue)
                {
                    Value++;
                }

                _textNumber.SelectAll();
                e.Handled = true;

            }
            else if (e.Key == System.Windows.Input.Key.Down)
            {
                if (Value > MinimumValue)
                {
                    Value--;
                }

                _textNumber.SelectAll();
                e.Handled = true;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // On each IsEnabled change both child controls follow the new state, and the text is
            // cleared when disabled or rewritten from Value when enabled.
            if (e.Property.Name == "IsEnabled")
            {
                bool enabled = (bool)this.GetValue(UserControl.IsEnabledProperty);
                _spinner.IsEnabled = enabled;
                _textNumber.IsEnabled = enabled;
                _textNumber.Text = (enabled) ? Value.ToString() : "";
            }

            base.OnPropertyChanged(e);
        }

        private void Spinner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_skipValueChangeEvent)
            {
                _skipValueChangeEvent = false;
            }
            else
            {
                // A rise in the spinner's value lowers Value and a fall raises it. Example with
                // limits 1..10 and Value 3: the spinner moves from 3 to 4, DecreaseValue gives 2,
                // the text becomes 2, and the spinner is written back to 2.
                if (e.NewValue > e.OldValue)
                {
                    DecreaseValue();
                }
                else if (e.NewValue < e.OldValue)
                {
                    IncreaseValue();
                }

                _textNumber.Text = Value.ToString();
                // The flag is set before the write because the write raises ValueChanged again at
                // once and re-enters this handler, which then only clears the flag.
                _skipValueChangeEvent = true;
                SpinnerValue = Value;
            }
        }

        /// <summary>
        /// Int32.Parse throws on empty text or on a number beyond int range. In that case, and
        /// whenever the number is outside MinimumValue..MaximumValue, the text is restored from the spinner's value.
        /// </summary>
        private void TextNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            // This will only update the value if
            // it's within the range
            try
            {
                int newValue = Int32.Parse(_textNumber.Text);
                if (newValue >= MinimumValue && newValue <= MaximumValue)
                {
                    Value = newValue;
                    // Raised only when the spinner's value differs, because writing an equal value
                    // raises no ValueChanged and a flag left set would swallow the next real
                    // spinner move.
                    _skipValueChangeEvent = this._spinner.Value != Value;
                    SpinnerValue = Value;
                }
                else
                {
                    _textNumber.Text = SpinnerValue.ToString();
                }
            }
            catch
            {
                _textNumber.Text = SpinnerValue.ToString();
            }
        }
        #endregion

        #region Utility
        private bool IsTextAllowed(String text)
        {
            Boolean textAllowed = true;
            // Char.IsDigit also accepts non-ASCII decimal digits, which Int32.Parse in
            // TextNumber_LostFocus rejects, so that text reverts; an empty string passes.
            foreach (char letter in text)
            {
                textAllowed &= Char.IsDigit(letter);
            }
            return textAllowed;
        }

        public bool IsValid()
        {
            // Empty text fails although Value still holds its last number.
            if (_textNumber.Text.Length == 0)
            {
                return false;
            }
            else if (Value < MinimumValue)
            {
                return false;
            }
            else if (Value > MaximumValue)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Called only from the spinner handler, as is DecreaseValue; at the limit Value stays as
        /// it is.
        /// </summary>
        private void IncreaseValue()
        {
            if (Value < MaximumValue)
            {
                Value++;
            }
        }

        private void DecreaseValue()
        {
            if (Value > MinimumValue)
            {
                Value--;
            }
        }
        #endregion
    }
}
