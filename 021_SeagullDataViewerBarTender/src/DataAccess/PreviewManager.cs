using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using DevExpress.Xpo;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.XpoDataAccess;
using Label = Seagull.DataViewer.DataAccess.Label;
using PrintJob = Seagull.DataViewer.DataAccess.PrintJob;

namespace Seagull.DataViewer.BarTender.DataAccess
{
    /// <summary>A generated preview of a label: its image (null when it could not be made) and the engine's result.</summary>
    public class LabelPreview
    {
        public LabelPreview(Image image, object result)
        {
            Image = image;
            Result = result;
        }

        public Image Image { get; private set; }
        public object Result { get; private set; }
    }

    public class PreviewReadyEventArgs : EventArgs
    {
        public PreviewReadyEventArgs(Label label, LabelPreview preview, bool retryRequest)
        {
            Label = label;
            Preview = preview;
            RetryRequest = retryRequest;
        }

        public Label Label { get; private set; }
        public LabelPreview Preview { get; private set; }
        /// <summary>The engine did not get to the label in time; asking again may succeed.</summary>
        public bool RetryRequest { get; private set; }
    }

    public delegate void PreviewReadyEventHandler(object sender, PreviewReadyEventArgs e);
    public delegate void DelegatePreviewReady(PreviewReadyEventArgs e);

    /// <summary>
    /// Generates previews of logged labels on the label engine, in the background, at the label's size
    /// (its job's LabelWidth and LabelHeight) and the AutoPreviewDpi setting (96 when empty), on the
    /// AutoPreviewColors background (white when empty). The previews are cached; the cache is emptied
    /// every AutoPreviewCleanupInterval milliseconds.
    /// </summary>
    public class PreviewManager
    {
        private const int PreviewTimeout = 30000;

        private static readonly object s_engineLock = new object();
        private static TaskManager s_engines;

        private readonly Dictionary<int, LabelPreview> m_cache = new Dictionary<int, LabelPreview>();
        private readonly Timer m_cleanupTimer;
        private readonly int m_dpi;
        private readonly Color m_background;

        public event PreviewReadyEventHandler PreviewReady;

        public PreviewManager()
        {
            Settings settings = Settings.Default;
            int dpi;
            m_dpi = int.TryParse(settings.AutoPreviewDpi, NumberStyles.Integer, CultureInfo.InvariantCulture, out dpi) && dpi > 0 ? dpi : 96;
            m_background = string.IsNullOrEmpty(settings.AutoPreviewColors) ? Color.White : Color.FromName(settings.AutoPreviewColors);
            int interval = (int)Math.Min(settings.AutoPreviewCleanupInterval, int.MaxValue);
            m_cleanupTimer = new Timer(delegate { lock (m_cache) m_cache.Clear(); }, null, interval, interval);
        }

        /// <summary>The cached preview of that label; null when none was generated yet.</summary>
        public LabelPreview GetPreview(int printedLabelId)
        {
            LabelPreview preview;
            lock (m_cache) m_cache.TryGetValue(printedLabelId, out preview);
            return preview;
        }

        public void RemoveFromCache(Label label)
        {
            lock (m_cache) m_cache.Remove(label.PrintedLabelID);
        }

        /// <summary>Starts generating the label's preview; PreviewReady follows on a worker thread.</summary>
        public void RequestPreview(Label label)
        {
            ThreadPool.QueueUserWorkItem(delegate { Generate(label); });
        }

        private void Generate(Label label)
        {
            LabelPreview preview = null;
            bool retry = false;
            try
            {
                PrintJob job = PrintJob.GetPrintJob(label.PrintJobID, XpoDatabaseConnection.Instance);
                GenerateLabelPreviewTask task = new GenerateLabelPreviewTask(label.PrintedLabelID,
                    job != null ? job.LabelWidth : 0, job != null ? job.LabelHeight : 0, new Resolution(m_dpi));
                task.BackgroundColor = m_background;
                TaskStatus status = Engines.TaskQueue.QueueTaskAndWait(task, PreviewTimeout);
                retry = status == TaskStatus.Aborted;
                preview = new LabelPreview(task.Preview, status);
                if (!retry)
                {
                    lock (m_cache) m_cache[label.PrintedLabelID] = preview;
                }
            }
            catch (Exception)
            {
                preview = new LabelPreview(null, null);
            }
            PreviewReadyEventHandler ready = PreviewReady;
            if (ready != null)
            {
                ready(this, new PreviewReadyEventArgs(label, preview, retry));
            }
        }

        /// <summary>The engine that generates the previews of this program, started on first use.</summary>
        private static TaskManager Engines
        {
            get
            {
                lock (s_engineLock)
                {
                    if (s_engines == null)
                    {
                        TaskManager engines = new TaskManager();
                        engines.Start(1);
                        s_engines = engines;
                    }
                    return s_engines;
                }
            }
        }
    }
}
