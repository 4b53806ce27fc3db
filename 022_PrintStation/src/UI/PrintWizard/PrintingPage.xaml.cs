using System;
using System.Windows;
using PrintStation.UI.MessageResponse;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// The wizard's last page: entering it starts the print (the Print event); Done shows the
    /// result and the engine's messages, and OK finishes the wizard.
    /// </summary>
    public partial class PrintingPage : PrintWizardPageItem
    {
        public event EventHandler Print;

        public PrintingPage()
        {
            InitializeComponent();
            Status = Properties.Resources.Control_Printing;
        }

        /// <summary>What the page says while the work runs.</summary>
        public string Status { get; set; }

        public override void PageEntered()
        {
            _printingPanel.StatusMessage = Status;
            _printingPanel.Start();
            if (Print != null)
            {
                Print(this, EventArgs.Empty);
            }
        }

        /// <summary>The print ended: its status text and the messages the settings let through.</summary>
        public void Done(string status, MessageCollection messages)
        {
            _printingPanel.Stop();
            _printingPanel.StatusMessage = status;
            _printingPanel.Start();
            _printingPanel._progressBar.Visibility = Visibility.Collapsed;
            _messages.ItemsSource = messages;
            _buttonClose.IsEnabled = true;
            _buttonClose.Focus();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Finish();
        }
    }
}
