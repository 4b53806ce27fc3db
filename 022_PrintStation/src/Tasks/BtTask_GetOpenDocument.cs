/*
 * Task that collects the file names of the documents currently open in the engine, without
 * duplicates, into a list the caller reads after the task has run.
 */
namespace PrintStation.Tasks {
    using System.Collections.Generic;
    using Seagull.BarTender.Print;
    using Seagull.BarTender.PrintServer.Tasks;

    public class BtTask_GetOpenDocument : Task {
        public BtTask_GetOpenDocument() {
            OpenDocumentPathsCollection = new List<string>();
        }

        public List<string> OpenDocumentPathsCollection { get; private set; }

        protected override bool OnRun() {
            foreach (LabelFormatDocument document in Engine.Documents) {
                try {
                    // Contains uses ordinary case-sensitive equality, so one path in two casings
                    // is recorded twice. A document whose FileName throws is skipped and the rest
                    // are still collected. The list is created once, so a second run adds only
                    // names not already present.
                    if (!OpenDocumentPathsCollection.Contains(document.FileName)) {
                        OpenDocumentPathsCollection.Add(document.FileName);
                    }
                } catch {
                    //do nothing here, this runs in the background safely!
                }
            }

            return base.OnRun(); //bye!
        }
    }
}
