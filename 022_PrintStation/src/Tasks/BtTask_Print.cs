/*
 * A print task that can override a label format's copy counts before printing. A nonzero
 * IdenticalCopies or SerializedCopies opens the document and writes each positive value that
 * differs from its print setup. When a change was made and SystemSupport.CanSave rejects the file,
 * IsModified is cleared. Printing then continues through base.OnRun.
 */
using Seagull.BarTender.PrintServer.Tasks;


namespace PrintStation.Tasks
{
    public class BtTask_Print : PrintLabelFormatTask
    {
        public BtTask_Print(string documentName)
            :base(documentName)
        {
            this.IdenticalCopies = 0;
            this.SerializedCopies = 0;
        }


        #region Public Fields
        public int IdenticalCopies { get; set; }
        public int SerializedCopies { get; set; }
        #endregion


        #region Task Methods
        protected override bool OnRun()
        {
            try
            {
                // Zero in both counts, the constructor default, skips opening the document and
                // prints with its stored settings. A negative count opens the document but changes
                // nothing.
                if (IdenticalCopies != 0 || SerializedCopies != 0)
                {
                    // open the document by name
                    var document = Engine.Documents.Open(this.LabelFormat, out messages);

                    if (document != null)
                    {
                        bool saveLabel = false;

                        if (IdenticalCopies > 0 && IdenticalCopies != document.PrintSetup.IdenticalCopiesOfLabel)
                        {
                            document.PrintSetup.IdenticalCopiesOfLabel = IdenticalCopies;
                            saveLabel = true;
                        }

                        if (SerializedCopies > 0 && SerializedCopies != document.PrintSetup.NumberOfSerializedLabels)
                        {
                            document.PrintSetup.NumberOfSerializedLabels = SerializedCopies;
                            saveLabel = true;
                        }

                        // The document is marked unmodified only when a copy count was changed,
                        // the engine reports it modified and CanSave returns false for its file
                        // name.
                        if (saveLabel && document.IsModified && !Support.SystemSupport.CanSave(document.FileName))
                            document.IsModified = false;
                    }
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
