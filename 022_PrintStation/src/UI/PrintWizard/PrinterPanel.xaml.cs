/*
 * A printer selection panel that binds its XAML to its own properties and shows the selected
 * printer's port and location from the shared PrinterNameList. Every selection change marks the
 * printer name as changed. Once the panel has loaded, each change also queues a BtTask_SetPrinter
 * carrying the printer name and the document file name on the shared task manager. The host sets
 * DocumentFileName and reads or clears PrinterNameChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;
using PrintStation.Tasks;
using Seagull.BarTender.PrintServer;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for PrinterPanel.xaml
    /// </summary>
    public partial class PrinterPanel : UserControl
    {
        #region Printer Name Dependency Property
        /// <summary>
        /// PrinterName defaults to the empty string, as do Port and Location; EnablePrinterSelect
        /// defaults to true.
        /// </summary>
        public static readonly DependencyProperty PrinterNameProperty = DependencyProperty.Register(
                        "PrinterName",
                        typeof(String),
                        typeof(PrinterPanel),
                        new FrameworkPropertyMetadata(""));
        #endregion  

        #region Show Printer Select Dependency Property
        public static readonly DependencyProperty EnablePrinterSelectProperty = DependencyProperty.Register(
                "EnablePrinterSelect",
                typeof(Boolean),
                typeof(PrinterPanel),
                new FrameworkPropertyMetadata(true));
        #endregion

        #region Port Dependency Property
        public static readonly DependencyProperty PortProperty = DependencyProperty.Register(
                        "Port",
                        typeof(String),
                        typeof(PrinterPanel),
                        new FrameworkPropertyMetadata(""));
        #endregion

        #region Location Dependency Property
        public static readonly DependencyProperty LocationProperty = DependencyProperty.Register(
                        "Location",
                        typeof(String),
                        typeof(PrinterPanel),
                        new FrameworkPropertyMetadata(""));
        #endregion

        #region Construction
        public PrinterPanel()
        {
            InitializeComponent();

            // The XAML's bindings resolve against this panel's own properties.
            this._printerPanel.DataContext = this;

            // Runs with the default empty printer name, since no name has been assigned yet.
            UpdatePrinterInfo();
        }
        #endregion

        #region Event Handlers
        void ListPrinter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdatePrinterInfo();

            _printerNameChanged = true;

            // Selection changes before Loaded only set the flag and queue no task.
            if (_panelLoaded)
            {
                // queue a task to save the printer selection and print interval
                BtTask_SetPrinter task = new BtTask_SetPrinter(PrinterName, DocumentFileName);


                TaskManager tm = TaskManagerSingleton.GetInstance();
                
                // With no task manager instance the selection is not saved.
                if (tm != null)
                {
                tm.TaskQueue.QueueTask(task);
                }     
            }
        }

        /// <summary>
        /// Readable only inside the panel; if never set, the queued task receives null.
        /// </summary>
        public string DocumentFileName
        {
            private get;
            set;
        }

        private bool _panelLoaded = false;
        private bool _printerNameChanged;

        /// <summary>
        /// Gives the printer list focus and from then on lets selection changes queue tasks.
        /// </summary>
        private void PrinterPanel_Loaded(object sender, RoutedEventArgs e)
        {
            this._listPrinter.Focus();
            _panelLoaded = true;
        }
        #endregion

        #region Properties
        public string PrinterName
        {
            get
            {
                return (String)GetValue(PrinterNameProperty);
            }
            set
            {
                try
                {
                	// The flag is worked out before the value is stored, so assigning the current
                	// name sets it to false even if a selection had set it to true. Any exception
                	// from storing the value is discarded.
                	_printerNameChanged = value != (string)GetValue(PrinterNameProperty);
                    SetValue(PrinterNameProperty, value);
                }
                catch
                {
                }
            }
        }

        public bool PrinterNameChanged
        {
            get
            {
                return _printerNameChanged;
            }
            set
            {
                _printerNameChanged = value;
            }
        }

        public string Port
        {
            get
            {
                return (String)GetValue(PortProperty);
            }
            private set
            {
                SetValue(PortProperty, value);
            }
        }

        public string Location
        {
            get
            {
                return (String)GetValue(LocationProperty);
            }
            private set
            {
                SetValue(LocationProperty, value);
            }

        }

        public bool EnablePrinterSelect
        {
            get
            {
                return (bool)GetValue(EnablePrinterSelectProperty);
            }
            set
            {
                SetValue(EnablePrinterSelectProperty, value);
            }
        }

        /// <summary>
        /// Returns the shared PrinterNameList instance on every read.
        /// </summary>
        public PrinterNameList PrinterListSource
        {
            get
            {
            	return PrinterNameList.Instance;
            }
        }
        #endregion

        #region Utility
        /// <summary>
        /// Port and location are each shown only when non-empty; otherwise the text block is
        /// collapsed and keeps its previous text.
        /// </summary>
        void UpdatePrinterInfo()
        {
            if (PrinterListSource != null)
            {
                string port = PrinterListSource.GetPort(this.PrinterName);
                string location = PrinterListSource.GetLocation(this.PrinterName);

                // update port text
                if (!String.IsNullOrEmpty(port))
                {
                    this._textPrinterPort.Visibility = Visibility.Visible;
                    this._textPrinterPort.Text = port;
                }
                else
                    this._textPrinterPort.Visibility = Visibility.Collapsed;

                // update location text
                if (!String.IsNullOrEmpty(location))
                {
                    this._textPrinterLocation.Visibility = Visibility.Visible;
                    this._textPrinterLocation.Text = location;
                }
                else
                    this._textPrinterLocation.Visibility = Visibility.Collapsed;
            }
        }

        #endregion
    }
}
