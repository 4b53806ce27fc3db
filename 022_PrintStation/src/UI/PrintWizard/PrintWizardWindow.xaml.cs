using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Seagull.BarTender.Print;

using PrintStation.DocumentLibrary;
using PrintStation.Support;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for PrintWizardWindow.xaml
    /// </summary>
    public partial class PrintWizardWindow : Window
    {
        #region Events Provided

        public event EventHandler WizardFinished;


        public event EventHandler WizardCanceled;


        public event EventHandler WizardPreview;

        #endregion

        #region Constructors

        /// <summary>
        /// The owner keeps this window tied to the calling window.
        /// </summary>
        public PrintWizardWindow(Window owner, AppData appData)
        {
            InitializeComponent();

            Owner = owner;

            _printWizardPanel.WizardFinished += new EventHandler(PrintWizardPanel_WizardFinished);
            _printWizardPanel.WizardCanceled += new EventHandler(PrintWizardPanel_WizardCanceled);
            _printWizardPanel.WizardPreview += new EventHandler(PrintWizardPanel_WizardPreview);

            // The scale is a percentage from the settings. For example, 100 shows the dialog at
            // normal size and 150 at one and a half times. Both axes use the same factor, so
            // proportions stay the same.
            ScaleTransform st = FindName("_scaleTransform") as ScaleTransform;

            if (st != null)
            {
                st.ScaleX = (double)appData.PrintDialogScale / 100.0;
                st.ScaleY = (double)appData.PrintDialogScale / 100.0;
            }

            // adjust the grid row and row span so that we can cover the statusbar.
            this.SetValue(Grid.RowProperty, 0);
            this.SetValue(Grid.RowSpanProperty, 3);
        }

        #endregion

        #region Public Support Methods
        public void Add(PrintWizardPageItem page)
        {
            _printWizardPanel.Add(page);
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// This catches a cancelation from the title bar... the top-right x. Handle that properly.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // just treat it like they've hit cancel, unless the wizard already ended.
            if (!_ended)
            {
                _ended = true;
                if (WizardCanceled != null)
                {
                    WizardCanceled(this, e);
                }
            }
        }

        private bool _ended;

        private void PrintWizardPanel_WizardCanceled(object sender, EventArgs eventArgs)
        {
            Close();
        }

        private void PrintWizardPanel_WizardFinished(object sender, EventArgs eventArgs)
        {
            _ended = true;
            Close();

            // Hand the event to the outside...
            if (WizardFinished != null)
            {
                WizardFinished(this, eventArgs);
            }
        }


        /// <summary>
        /// Forwarded with a new, empty EventArgs rather than the panel's own.
        /// </summary>
        private void PrintWizardPanel_WizardPreview(object sender, EventArgs e)
        {
            // Hand the event to the outside...
            if (WizardPreview != null)
            {
                WizardPreview(this, new EventArgs());
            }
        }
        #endregion

    }
}
