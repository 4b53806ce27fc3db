/*
 * A print-server task that, when run on an engine, closes each open document whose file name
 * matches the given one, ignoring case, and discards unsaved changes.
 */
using System;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace PrintStation.Tasks
{
    /// <summary>Closes a document open on the engine, without saving it.</summary>
    internal class BtTask_CloseDocument : Task
    {
        private readonly string _documentFileName;

        public BtTask_CloseDocument(string documentFileName)
        {
            _documentFileName = documentFileName;
        }

        protected override bool OnRun()
        {
            // There is no break after a match, so every matching open copy is closed; if none
            // matches, the engine is left unchanged.
            foreach (LabelFormatDocument document in Engine.Documents)
            {
                if (string.Equals(document.FileName, _documentFileName, StringComparison.OrdinalIgnoreCase))
                {
                    document.Close(SaveOptions.DoNotSaveChanges);
                }
            }
            return base.OnRun();
        }
    }
}
