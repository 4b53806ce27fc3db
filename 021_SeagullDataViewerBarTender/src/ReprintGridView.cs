using System.Collections;
using System.Collections.Generic;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// The grid view of a job's label objects, from which labels are reprinted: the selected rows' labels go
    /// to the engine with their other sides (duplex jobs) and the blank pages that follow them, found as
    /// the reprint pane finds them.
    /// </summary>
    internal class ReprintGridView : SGridView
    {
        private bool m_hasLabelBacks;

        /// <summary>How the job's backs pair with its fronts.</summary>
        public EDuplexType DuplexType { get; set; }

        public bool HasBlankPages { get; set; }

        /// <summary>Whether the rows come from an instant-feedback source (then they are read through AbsorbRow).</summary>
        public bool HasAsyncDataSource { get; set; }

        /// <summary>All labels of the job (LabelDetails rows), where blank pages are looked up; null when the job has none.</summary>
        public object LabelDetailSource { get; set; }

        /// <summary>Whether the rows held back-side objects when ResetLabelBacks last looked.</summary>
        public bool HasLabelBacks
        {
            get { return m_hasLabelBacks; }
        }

        public void ResetLabelBacks()
        {
            m_hasLabelBacks = false;
            foreach (LabelObject row in Rows())
            {
                if (row.Back)
                {
                    m_hasLabelBacks = true;
                    return;
                }
            }
        }

        /// <summary>A row of a printed label (not a group row, nor a blank page).</summary>
        public bool IsRowReprintable(int rowHandle)
        {
            LabelObject row = RowAt(rowHandle);
            return row != null && row.JobLabelNumber != 0;
        }

        /// <summary>The labels of the selected rows, each once.</summary>
        public List<LabelObject> GetSelectedFrontBacks()
        {
            List<LabelObject> labels = new List<LabelObject>();
            List<int> ids = new List<int>();
            foreach (int rowHandle in GetSelectedRows())
            {
                LabelObject row = RowAt(rowHandle);
                if (row != null && row.JobLabelNumber != 0 && !ids.Contains(row.PrintedLabelID))
                {
                    ids.Add(row.PrintedLabelID);
                    labels.Add(row);
                }
            }
            return labels;
        }

        /// <summary>Reprints the labels with their other sides and the blank pages after them.</summary>
        public void Reprint(List<LabelObject> labels)
        {
            if (labels.Count == 0) return;
            List<int> ids = new List<int>();
            IList rows = XpoCollectionUtility.GetIList(DataSource);
            foreach (LabelObject label in labels)
            {
                ids.Add(label.PrintedLabelID);
                if (DuplexType == EDuplexType.Full || DuplexType == EDuplexType.Half)
                {
                    ILabelDetails other = DuplexLabelHelper.FindComplementaryLabel(label, rows, null, DuplexType);
                    if (other != null && !ids.Contains(other.PrintedLabelID)) ids.Add(other.PrintedLabelID);
                }
            }
            if (HasBlankPages && LabelDetailSource != null)
            {
                ids = DuplexLabelHelper.GetRecordsAndBlankPages(ids, XpoCollectionUtility.GetIList(LabelDetailSource), null);
            }
            LabelDetails first = new LabelDetails { PrintJobID = labels[0].PrintJobID, PrintedLabelID = labels[0].PrintedLabelID };
            ReprintJob job = new ReprintJob(GridControl != null ? GridControl.FindForm() : null);
            job.AddReprint(first, ids.ToArray());
            job.Execute();
        }

        private LabelObject RowAt(int rowHandle)
        {
            if (!IsDataRow(rowHandle)) return null;
            object row = GetRow(rowHandle);
            LabelObject label = row as LabelObject;
            if (label == null && row != null && HasAsyncDataSource)
            {
                label = new LabelObject();
                if (!label.AbsorbRow(row)) label = null;
            }
            return label;
        }

        private IEnumerable<LabelObject> Rows()
        {
            IList rows = XpoCollectionUtility.GetIList(DataSource);
            if (rows == null) yield break;
            foreach (object row in rows)
            {
                LabelObject label = row as LabelObject;
                if (label != null) yield return label;
            }
        }
    }
}
