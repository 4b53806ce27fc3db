/*
 * A task that sets the printer on a document before running. With an empty printer name it returns
 * false without opening anything. Otherwise it opens the document, assigns the printer if it
 * differs, clears IsModified when SystemSupport.CanSave rejects the file, and continues with
 * base.OnRun.
 */
using System;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;


namespace PrintStation.Tasks
{
    /// <summary>
    /// Task to set the printer on a document
    /// </summary>
    public class BtTask_SetPrinter : Task
    {

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public BtTask_SetPrinter( string printerName, string documentFileName )
        {
            _printerName = printerName;
            _documentFileName = documentFileName;
        }

        #endregion


        #region Private Members
        private string _printerName = String.Empty;
        private string _documentFileName = String.Empty;
        #endregion


        #region Task Methods
        protected override bool OnRun()
        {
            // A null or empty printer name ends the task with false, so base.OnRun is skipped.
            if (String.IsNullOrEmpty(_printerName))
            {
                return false;
            }

            try
            {
                // open the document by name
                var document = Engine.Documents.Open(_documentFileName);

                if (document != null && document.PrintSetup.PrinterName != _printerName)
                {
                    document.PrintSetup.PrinterName = _printerName;

                    // Only a real printer change reaches this check; a matching printer leaves the
                    // document untouched.
                    if (document.IsModified && !Support.SystemSupport.CanSave(document.FileName))
                        document.IsModified = false;
                }

            }
            catch
            {
                throw;
            }

            return base.OnRun();
        }
        #endregion

    }
}
