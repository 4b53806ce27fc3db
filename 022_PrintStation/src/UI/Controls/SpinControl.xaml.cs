/*
 * A numeric spin box that keeps an integer Value, stepped up or down by buttons or the arrow keys
 * and held inside the optional Min and Max bounds. Input handlers reject any typed or pasted text
 * that has a non-digit character, and focus that lands on the control itself is moved to the inner
 * text box with all of its text selected. Stepping, the Value setter and edits to the text each
 * raise the bubbling ValueChanged event. IsValid lets a caller check the current entry before
 * using it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrintStation.UI.Controls
{
    /// <summary>
    /// Interaction logic for SpinControl.xaml
    /// </summary>
    public partial class SpinControl : UserControl
    {
        #region Constructors

        public SpinControl()
        {
            this.InitializeComponent();

            // Pointing the grid's DataContext at the control lets bindings inside the grid resolve
            // against this control's own properties, such as Value and MaxLength.
            _mainGrid.DataContext = this;
        }

        #endregion Constructors


        #region Public Properties

        public int Value
        {
            get { return (int)this.GetValue( ValueProperty ); }
            // Every set raises ValueChanged, even when the new value equals the old one.
            set { this.SetValue( ValueProperty, value ); Fire_ValueChanged(); }
        }

        public int MaxLength
        {
            get { return (int)this.GetValue( MaxLengthProperty ); }
            set { this.SetValue( MaxLengthProperty, value ); }
        }


        /// <summary>
        /// Min and Max are plain properties, not dependency properties, so they cannot be binding
        /// targets; null means there is no bound on that side.
        /// </summary>
        public int? Min
        {
            get;
            set;
        }

        public int? Max
        {
            get;
            set;
        }

        #endregion


        #region Event Handlers

        // Use the PreviewTextInput event to only all numeric input into our text field
        private void NumbersOnly_PreviewTextInput( object sender, TextCompositionEventArgs e )
        {
            // Marking the event handled drops the typed characters, so text such as "a" or "-"
            // never reaches the text box.
            e.Handled = !IsTextAllowed( e.Text );
            base.OnPreviewTextInput( e );
        }

        // Use the Paste event handler to only allow numeric input 
        private void NumbersOnly_Pasting( object sender, DataObjectPastingEventArgs e )
        {
            // If pasted text is not numeric, cancel the change
            if ( e.DataObject.GetDataPresent( typeof( String ) ) )
            {
                String text = (String)e.DataObject.GetData( typeof( String ) );
                if ( !IsTextAllowed( text ) )
                {
                    // A single non-digit rejects the whole paste; "12a" is not trimmed to "12".
                    e.CancelCommand();
                }
            }
            else
            {
                // Pastes that carry no string data, such as images, are always cancelled.
                e.CancelCommand();
            }
        }


        //Select the text of the contained Text Box if the UserControl gets focus In case the UserControl has
        //childern, make sure that the focus is transfered to the text box before it is selected.
        private void UserControl_PreviewGotKeyboardFocus( object sender, KeyboardFocusChangedEventArgs e )
        {
            // Only focus aimed at the control itself is redirected; focus that goes straight to a
            // child, such as a button, passes through unchanged.
            if ( e.OriginalSource == sender )
            {
                _textNumber.Focus();
                _textNumber.SelectAll();
                e.Handled = true;
            }
        }


        void UserControl_GotKeyboardFocus( object sender, KeyboardFocusChangedEventArgs e )
        {
            if ( e.OriginalSource == sender )
            {
                _textNumber.SelectAll();
                e.Handled = true;
            }
        }


        private void UpButton_Click( object sender, RoutedEventArgs e )
        {
            // The bound is checked before the step, so with Max = 10 and Value = 10 the click does
            // nothing; with Max null there is no upper limit.
            if ( !Max.HasValue || Value < Max.Value )
            {
                Value++;
            }
        }


        private void DownButton_Click( object sender, RoutedEventArgs e )
        {
            if ( !Min.HasValue || Value > Min.Value )
            {
                Value--;
            }
        }

        // If the value in the TextBox changed because of the Up or Down button ensure that
        // the complete value is selected
        private void UserControl_PreviewKeyDown( object sender, KeyEventArgs e )
        {
            // The arrow keys repeat the button logic, and the text is then reselected so the next
            // keystroke replaces the whole number.
            if ( e.Key == Key.Up )
            {
                if ( !Max.HasValue || Value < Max.Value )
                {
                    Value++;
                }

                _textNumber.SelectAll();
                e.Handled = true;
            }
            else if ( e.Key == Key.Down )
            {
                if ( !Min.HasValue || Value > Min.Value )
                {
                    Value--;
                }

                _textNumber.SelectAll();
                e.Handled = true;
            }
        }

        private void UserControl_TextChanged( object sender, TextChangedEventArgs e )
        {
            Fire_ValueChanged();
        }


        protected override void OnPropertyChanged( DependencyPropertyChangedEventArgs e )
        {
            // IsEnabled is copied to the three child controls by hand, so all of them follow the
            // control's enabled state.
            if ( e.Property.Name == "IsEnabled" )
            {
                bool isEnabled = (bool)this.GetValue( UserControl.IsEnabledProperty );
                _upButton.IsEnabled = isEnabled;
                _downButton.IsEnabled = isEnabled;
                _textNumber.IsEnabled = isEnabled;
            }

            base.OnPropertyChanged( e );
        }

        #endregion


        #region Private Methods

        // Determine if the passed in string has only digits
        private bool IsTextAllowed( string text )
        {
            // The result starts as true, so an empty string passes; IsValid rejects empty text
            // separately.
            bool result = true;

            foreach ( char c in text )
            {
                result &= Char.IsDigit( c );
            }

            return result;
        }

        #endregion


        #region Public methods

        public bool IsValid()
        {
            bool result;

            // Empty text fails first; otherwise Value must lie within Min..Max inclusive, so with
            // Min = 1 and Max = 10 a Value of 0 or 11 fails and 10 passes.
            if ( _textNumber.Text.Length == 0 )
            {
                result = false;
            }
            else if ( Min.HasValue && Value < Min.Value )
            {
                result = false;
            }
            else if ( Max.HasValue && Value > Max.Value )
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        #endregion


        #region Routed Event Delcarations / Handlers
        #region ValueChanged Event 

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler( ValueChangedEvent, value ); }
            remove { RemoveHandler( ValueChangedEvent, value ); }
        }

        void Fire_ValueChanged()
        {
            RoutedEventArgs eventArgs = new RoutedEventArgs( ValueChangedEvent );
            this.RaiseEvent( eventArgs );
        }

        #endregion
        #endregion


        #region Dependency and Routed Property Declarations
        #region Value dependency property

        public static readonly System.Windows.DependencyProperty ValueProperty = System.Windows.DependencyProperty.Register( "Value", typeof( int ), typeof( SpinControl ),
            new FrameworkPropertyMetadata( 1 ) );

        #endregion

        #region MaxLength Dependency Property

        public static readonly System.Windows.DependencyProperty MaxLengthProperty = System.Windows.DependencyProperty.Register( "MaxLength", typeof( int ), typeof( SpinControl ),
            new FrameworkPropertyMetadata( 4 ) );

        #endregion

        #region ValueChanged RoutedEvent
        /// <summary>
        /// The event bubbles, so parent elements can handle ValueChanged from any SpinControl they
        /// contain without subscribing to each one.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ValueChangedEvent = System.Windows.EventManager.RegisterRoutedEvent( "ValueChanged", System.Windows.RoutingStrategy.Bubble,
            typeof( RoutedEventHandler ), typeof( SpinControl ) );


        #endregion
        #endregion
    }
}
