using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace PrintStation.Tasks
{
    /// <summary>
    /// Opens a document on the engine ahead of printing, so the print finds it open. With
    /// RefreshDocument an already open copy is closed first and the file read again.
    /// </summary>
    public class BtTask_OpenDocument : Task
    {
        private readonly string _documentFileName;

        public BtTask_OpenDocument(string documentFileName)
        {
            _documentFileName = documentFileName;
        }

        public bool RefreshDocument { get; set; }

        protected override bool OnRun()
        {
            if (RefreshDocument)
            {
                foreach (LabelFormatDocument document in Engine.Documents)
                {
                    if (string.Equals(document.FileName, _documentFileName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        document.Close(SaveOptions.DoNotSaveChanges);
                        break;
                    }
                }
            }
            Engine.Documents.Open(_documentFileName);
            return base.OnRun();
        }
    }
}
