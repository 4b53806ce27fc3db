using System;
using System.Windows;
using System.Windows.Controls;
using Seagull.BtSystem.Support.Validation;
using PrintStation.Commands;
using Seagull.Framework.UI.Library;
using PrintStation.UI.Pages;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for ReadingLabelFormatPage.xaml
    /// </summary>
    public partial class ReadingLabelFormatPage : PrintWizardPageItem
    {
        #region Events

        /// <summary>
        /// Event which signals that we should start reading a label format
        /// </summary>
        public event EventHandler ReadLabelFormat;

        /// <summary>
        /// Event which signals that we should cancel reading the label format
        /// </summary>
        public event EventHandler CancelReading;
        #endregion


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ReadingLabelFormatPage()
        {
            InitializeComponent();
        }
        #endregion


        #region Properties
        /// <summary>
        /// Sets the preview image datacontext
        /// </summary>
        public object PreviewImageDataContext
        {
            // call the child control
            set { _labelFormatPreviewPanel.DataContext = value; }
        }

        /// <summary>
        /// Sets whether the label format is done loading
        /// </summary>
        public bool ReadingLabelFormatIsDone
        {
            // Only true has an effect. It stops the loader and moves to the next page, and false
            // does nothing.
            set
            {
                if (value)
                {
                    // stop the loader
                    if (_readingLabelFormatPanel != null)
                        _readingLabelFormatPanel.Stop();

                    // move to the next page
                    NextPage();
                }
            }
        }
        #endregion


        #region UI Event Overrides

        /// <summary>
        /// Called when the page has been entered
        /// </summary>
        public override void PageEntered()
        {
            // Entering the page starts the loader, then asks subscribers to begin reading. The
            // order keeps the loader visible while they work.
            DoReadLabelFormat();
        }
        #endregion


        #region UI Event Handlers
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            FireCancelReading();
        }
        #endregion


        #region Methods
        /// <summary>
        /// Reads the label format
        /// </summary>
        private void DoReadLabelFormat()
        {
            // start the loader
            _readingLabelFormatPanel.Start();

            FireReadLabelFormat();
        }

        /// <summary>
        /// Fires the ReadLabelFormat event
        /// </summary>
        protected void FireReadLabelFormat()
        {
            // With no subscriber, nothing reads the label and the page waits until
            // ReadingLabelFormatIsDone is set.
            if (ReadLabelFormat != null)
                ReadLabelFormat(this, new EventArgs());
        }

        /// <summary>
        /// Fires the CancelReadingEvent
        /// </summary>
        protected void FireCancelReading()
        {
            if (CancelReading != null)
            {
                try
                {
                    // The wait cursor covers the cancel handlers. The finally block restores the
                    // arrow cursor even if a handler throws.
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    CancelReading(this, new EventArgs());
                }
                finally
                {
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                }
			}
        }
        #endregion

    }
}
