/*
 * A print-server task that opens the given document on its engine. It copies the printer name and
 * both copy counts into PrintSetup, which the caller reads after the task has run.
 */
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;
using PrintStation.Support;

namespace PrintStation.Tasks
{
    /// <summary>Opens a document and reads its printer and copy counts into PrintSetup.</summary>
    internal class BtTask_GetPrintSetup : Task
    {
        private readonly string _documentFileName;

        public BtTask_GetPrintSetup(string documentFileName)
        {
            _documentFileName = documentFileName;
        }

        /// <summary>
        /// Stays null until OnRun sets it, and is never set if opening the document throws.
        /// </summary>
        public PrintSetupItem PrintSetup { get; private set; }

        protected override bool OnRun()
        {
            LabelFormatDocument document = Engine.Documents.Open(_documentFileName);
            PrintSetup = new PrintSetupItem
            {
                PrinterName = document.PrintSetup.PrinterName,
                IdenticalCopies = document.PrintSetup.IdenticalCopiesOfLabel,
                SerializedCopies = document.PrintSetup.NumberOfSerializedLabels
            };
            return base.OnRun();
        }
    }
}
