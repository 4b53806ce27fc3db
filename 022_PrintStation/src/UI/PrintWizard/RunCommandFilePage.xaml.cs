/*
 * A print wizard page that shows a description, a run button and a label preview, then either
 * moves the wizard forward or cancels it through IPrintWizard. The host fills the write-only
 * properties, which push values straight into named elements. It does this when PageEntered raises
 * Initialize, so the content can be set each time the page is shown.
 */
using System;
using PrintStation.UI.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for RunCommandFilePage.xaml
    /// </summary>
    public partial class RunCommandFilePage : PrintWizardPageItem
    {
        #region Events

        public event System.EventHandler Initialize;

        #endregion

        #region Constructors

        public RunCommandFilePage()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public string DescriptionText
        {
            set
            {
                // The value goes directly into the named element, so setting it before
                // InitializeComponent has run would fail.
                _descriptionText.Text = value;
            }
        }

        public string RunButtonDescription
        {
            set
            {
                _buttonRun.Content = value;
            }
        }

        public object PreviewImageDataContext
        {
            set
            {
                _labelFormatPreviewPanel.DataContext = value;
            }
        }

        #endregion

        #region UI Event Handlers

        private void Run_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            // Run does no work on this page; it only asks the wizard to advance.
            IPrintWizard.NextPage();
        }

        private void Cancel_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            IPrintWizard.Cancel();
        }

        #endregion

        #region Protected Members

        public override void PageEntered()
        {
            // With no subscriber, entering the page does nothing, and the properties keep whatever
            // values they already hold.
            if ( Initialize != null )
            {
                Initialize( this, new EventArgs() );
            }
        }

        #endregion
    }
}
