/*
 * A print wizard page that passes printer and copy settings straight through to its printer panel
 * and quantity panel, which hold the actual state. Setting a copy count of zero hides that count's
 * field, and when both fields are hidden the quantity panel collapses and the printer panel row
 * takes the spare height. The Print and Preview buttons first check both counts and only then call
 * the wizard. Each entry to the page raises Initialize so the owner can fill the page in.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Seagull.BarTender.Print;
using Seagull.Repository;
using PrintStation.Support;
using PrintStation.Library;
using PrintStation.Library.UI;

namespace PrintStation.UI.PrintWizard
{
    #region PrintLabelFormatPage
    /// <summary>
    /// Logic for PrintLabelFormatPage.xaml
    /// </summary>
    public partial class PrintLabelFormatPage : PrintWizardPageItem
    {
        #region Construction
        /// <summary>
        /// Logic for PrintLabelFormatPage.xaml.
        /// </summary>
        public PrintLabelFormatPage()
        {
            InitializeComponent();
        }
        #endregion
        
        #region Public Members
        /// <summary>
        /// Raised with empty EventArgs from PageEntered each time the wizard enters this page; with
        /// no handler nothing happens.
        /// </summary>
        public event EventHandler Initialize;

        /// <summary>
        /// Write-only; the printer panel passes it to the task that saves a newly selected printer.
        /// </summary>
        public string DocumentFileName
        {
            set
            {
                _printerPanel.DocumentFileName = value;
            }
        }
        
        public string PrinterName
        {
            get
            {
                return _printerPanel.PrinterName;
            }
            set
            {
                _printerPanel.PrinterName = value;
            }
        }

        public bool IsPrinterSelectionEnabled
        {
            get
            {
                return _printerPanel.EnablePrinterSelect;
            }
            set
            {
                _printerPanel.EnablePrinterSelect = value;
            }
        }

        public int IdenticalCopies
        {
            get
            {
                return _quantityPanel.IdenticalCopies;
            }
            set
            {
                // The count is stored before the hide flag changes, and changing the flag re-runs
                // HideOrShowQuantityPanel at once. Example: IdenticalCopies = 0 while serialized
                // copies are already hidden collapses the whole quantity panel.
                _quantityPanel.IdenticalCopies = value;
                if (value == 0)
                {
                    HideIdenticalCopies = true;
                }
                else
                {
                    HideIdenticalCopies = false;
                }
            }
        }
        
        /// <summary>
        /// True when either the copy counts or the printer name changed; setting it writes the same
        /// value to both flags, so false clears them together.
        /// </summary>
        public bool PrintSetupDataChanged
        {
            get
            {
                return _quantityPanel.CopiesChanged || this._printerPanel.PrinterNameChanged;

            }
            set
            {
                _quantityPanel.CopiesChanged = value;
                _printerPanel.PrinterNameChanged = value;
            }
        }
        
        public bool HideIdenticalCopies
        {
            get
            {
                return _quantityPanel.HideIdenticalCopies;
            }
            set
            {
                _quantityPanel.HideIdenticalCopies = value;
                HideOrShowQuantityPanel();
            }
        }
       
        public bool IsPrintQuantityDisabled
        {
            get
            {
                return !_quantityPanel.IsEnabled;
            }
            set
            {
                _quantityPanel.IsEnabled = !value;
            }
        }

        public int SerializedCopies
        {
            get
            {
                return _quantityPanel.SerializedCopies;
            }
            set
            {
                _quantityPanel.SerializedCopies = value;
                if (value == 0)
                {
                    HideSerializedCopies = true;
                }
                else
                {
                    HideSerializedCopies = false;
                }
            }
        }

        public bool HideSerializedCopies
        {
            get
            {
                return _quantityPanel.HideSerializedCopies;
            }
            set
            {
                _quantityPanel.HideSerializedCopies = value;
                HideOrShowQuantityPanel();
            }
        }

        /// <summary>
        /// The star-sized row receives the leftover height. With both counts hidden the printer
        /// panel row is star and the empty quantity row sizes to content; otherwise the quantity
        /// row is star and the printer row sizes to its content.
        /// </summary>
        public void HideOrShowQuantityPanel()
        {
            // check if we need to hide the quantity panel
            // all options are hidden
            if (HideSerializedCopies && HideIdenticalCopies)
            {
                this._quantityPanel.Visibility = Visibility.Collapsed;
                this._printPanelRow.Height = new GridLength(1, GridUnitType.Star);
                this._quantityPanelRow.Height = GridLength.Auto;
            }
            else
            {
                this._quantityPanel.Visibility = Visibility.Visible;
                this._printPanelRow.Height = GridLength.Auto;
                this._quantityPanelRow.Height = new GridLength(1, GridUnitType.Star);
            }
        }

        public object PreviewImageDataContext
        {
            set
            {
                this._labelFormatPreviewPanel.DataContext = value;
            }
        }

        /// <summary>
        /// Kept in a field so the getter returns the last value set, while the button is updated
        /// only when its field is non-null.
        /// </summary>
        private bool _hideDocumentPrintPreview = false;
        public bool HideDocumentPrintPreview
        {
            get
            {
                return _hideDocumentPrintPreview;
            }
            set
            {
                _hideDocumentPrintPreview = value;

                if (this._buttonDocumentPrintPreview != null)
                {
                    this._buttonDocumentPrintPreview.Visibility = this._hideDocumentPrintPreview ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// This handler and PrintPreview_Click call IPrintWizard directly instead of the base
        /// class's null-checking helpers, so the wizard must be assigned before either button is
        /// used.
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateCopiesValues())
            {
                return;
            }

            this.IPrintWizard.NextPage();
        }

        private void PrintPreview_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateCopiesValues())
            {
                return;
            }

            this.IPrintWizard.Preview();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.IPrintWizard.Cancel();
        }

        public override void PageEntered()
        {
            if (this.Initialize != null)
            {
                this.Initialize(this, new EventArgs());
            }
        }
        #endregion

        #region Utility
        /// <summary>
        /// Both checks always run, and one message box covers either failure. If both counts are
        /// invalid the serialized field ends up focused because its focus call comes second. The
        /// flag records that any count failed, so true is returned only when both are valid.
        /// </summary>
        private bool ValidateCopiesValues()
        {
            bool FocusIdenticalCopiesSet = false;

            if (!this._quantityPanel.IsIdenticalCopiesValid())
            {
                _quantityPanel.FocusIdenticalCopies();
                FocusIdenticalCopiesSet = true; 
            }
            
            if (!this._quantityPanel.IsSerializedCopiesValid())
            {
                _quantityPanel.FocusSerializedCopies();
                FocusIdenticalCopiesSet = true;
            } 
            
            if (FocusIdenticalCopiesSet)
            {
                string message = Properties.Resources.Message_InvalidCopiesNumber;
                string caption = Properties.Resources.Control_MainWindowTitle;
                MessageBox.Show(Application.Current.MainWindow, message, caption);
            }

            return !FocusIdenticalCopiesSet;
        }
        #endregion
    }
    #endregion
}
