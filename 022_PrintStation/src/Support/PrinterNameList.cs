using System.Collections.Generic;
using Seagull.BarTender.Print;

namespace PrintStation.Support
{
    /// <summary>
    /// Encapsulates a list of installed printer names
    /// </summary>
    public class PrinterNameList : List<string>
    {

        #region Fields
        /// <summary>
        /// Single shared list, created on first access under _listLock.
        /// </summary>
        static PrinterNameList _list = null;
        static object _listLock = new object();
        #endregion


        #region Private Constructor and Variables
        /// <summary>
        /// Constructor
        /// </summary>
        PrinterNameList()
        {
            Refresh();
        }

        /// <summary>
        /// Contains information about installed printers
        /// </summary>
        private Printers _printers;
        #endregion


        #region Properties
        /// <summary>
        /// Gets an instance to the printer list
        /// </summary>
        public static PrinterNameList Instance
        {
            get
            {
                lock (_listLock)
                {
                    if (_list == null)
                    {
                        _list = new PrinterNameList();
                    }
                    return _list;
                }
            }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Returns the printer port of the specified printer
        /// </summary>
        public string GetPort(string printerName)
        {
            try
            {
                // Trailing colons are trimmed from the port, so "LPT1:" gives "LPT1". An unknown
                // name, or no printer data, gives "".
                return (_printers[printerName].Port.TrimEnd(':'));
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the location of the specified printer
        /// </summary>
        public string GetLocation(string printerName)
        {
            try
            {
                return _printers[printerName].Location;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Refreshes the printer list
        /// </summary>
        public void Refresh()
        {
            try
            {
                // The list is cleared first, so a failure while enumerating leaves it empty or
                // partial, and the error is swallowed.
                Clear();

                _printers = new Printers();

                foreach (Printer printer in _printers)
                {
                    Add(printer.PrinterName);
                }

            }
            catch (System.Exception)
            {
            }
        }
        #endregion

    }
}
