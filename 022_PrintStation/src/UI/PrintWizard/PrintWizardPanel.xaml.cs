/*
 * Hosts a sequence of wizard pages in a frame and moves between them by index, entering the first
 * page when the control loads. Add gives each page a back-reference to this panel as its
 * IPrintWizard. Finish, Cancel and Preview only raise the matching event for whatever hosts the
 * panel.
 */
namespace PrintStation.UI.PrintWizard {
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PrintWizardPanel.xaml
    /// </summary>
    public partial class PrintWizardPanel : System.Windows.Controls.UserControl, IPrintWizard {
        //Fields
        private PrintWizardPageCollection _pages;
        private int _currentPage;
        #region IPrintWizard Implementation

        public event EventHandler WizardFinished;
        public event EventHandler WizardCanceled;
        public event EventHandler WizardPreview;
        #endregion


        public PrintWizardPanel() {
            this.InitializeComponent();

            _currentPage = 0;
            _pages = new PrintWizardPageCollection();
        }

        #region Collection Public Methods
        /// <summary>
        /// Pages are shown in the order added. One added after Loaded is still reachable through
        /// NextPage, but the first page is entered only if it exists when Loaded fires.
        /// </summary>
        public void Add(PrintWizardPageItem page) {
            page.IPrintWizard = this;
            _pages.Add(page);
        }
        #endregion

        #region Navigation

        private void PrintWizardPanel_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // With no pages, nothing is navigated and the frame stays empty.
            if (_pages != null && _pages.Count >= 1)
            {
                _currentPage = 0;
                Navigate(_pages[_currentPage]);
                _pages[_currentPage].PageEntered();
            }
        }

        private void Navigate(PrintWizardPageItem page) {
            _framePrintWizard.Navigate(page);
        }

        public void NextPage() {
            // The index moves before the bounds check, so a call on the last page pushes it past
            // the end and nothing is shown. With three pages, index 2 becomes 3, and a later
            // PreviousPage brings it back to 2 and re-enters that page.
            _currentPage++;
            if (_currentPage <= _pages.Count - 1) {
                Navigate(_pages[_currentPage]);
                _pages[_currentPage].PageEntered();
            }
        }

        public void PreviousPage() {
            _currentPage--;
            // From the first page the index drops to -1 and nothing is shown; the upper-bound
            // check skips navigation while the index is still past the end after repeated NextPage
            // calls.
            if (_currentPage >= 0 && _currentPage <= _pages.Count - 1) {
                Navigate(_pages[_currentPage]);
                _pages[_currentPage].PageEntered();
            }
        }
        #endregion

        #region IPrintWizard Implementation

        public void Finish() {
            // Each of these raises its event with the panel as sender and a new EventArgs, and
            // does nothing when no handler is attached.
            if (WizardFinished != null)
                WizardFinished(this, new EventArgs());
        }

        public void Cancel() {
            if (WizardCanceled != null)
                WizardCanceled(this, new EventArgs());
        }

        public void Preview() {
            if (WizardPreview != null)
                WizardPreview(this, new EventArgs());
        }
        #endregion
    }
}
