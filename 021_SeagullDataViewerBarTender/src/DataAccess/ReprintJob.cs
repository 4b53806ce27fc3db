using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Xpo;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.BtSystem.BtStringResources;
using Seagull.XpoDataAccess;
using Message = Seagull.BarTender.Print.Message;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>
    /// Labels of logged print jobs to print again, on the label engine. Execute sends each job's labels and
    /// then shows what the engine reported.
    /// </summary>
    public class ReprintJob
    {
        /// <summary>Milliseconds a reprint may take on the engine.</summary>
        private const int ReprintTimeout = 60000;

        private readonly Form m_owner;
        private readonly List<KeyValuePair<int, int[]>> m_reprints = new List<KeyValuePair<int, int[]>>();

        public ReprintJob(Form owner)
        {
            m_owner = owner;
        }

        /// <summary>The label alone.</summary>
        public void AddReprint(Label label)
        {
            AddReprint(label.PrintJobID, new int[] { label.PrintedLabelID });
        }

        /// <summary>The printed labels of the label's job with those ids (the label with its other side and blank pages).</summary>
        public void AddReprint(Label label, int[] printedLabelIds)
        {
            AddReprint(label.PrintJobID, printedLabelIds);
        }

        public void AddReprint(LabelDetails label, int[] printedLabelIds)
        {
            AddReprint(label.PrintJobID, printedLabelIds);
        }

        private void AddReprint(int printJobId, int[] printedLabelIds)
        {
            m_reprints.Add(new KeyValuePair<int, int[]>(printJobId, printedLabelIds));
        }

        /// <summary>Reprints the labels added and shows the engine's messages; nothing happens when none were added.</summary>
        public void Execute()
        {
            if (m_reprints.Count == 0) return;
            Messages messages = Send();
            StringBuilder text = new StringBuilder();
            foreach (Message message in messages)
            {
                text.AppendLine(message.Text);
            }
            bool error = messages.Exists(m => m.Severity == Seagull.BarTender.Print.MessageSeverity.Error);
            MessageBox.Show(m_owner, text.ToString(), BtStrings.IDS_REPRINT, MessageBoxButtons.OK,
                error ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        /// <summary>Sends the reprints to the engine, one task a job, and hands back all it reported.</summary>
        internal Messages Send()
        {
            Messages messages = new Messages();
            TaskManager engines = new TaskManager();
            engines.Start(1);
            try
            {
                foreach (KeyValuePair<int, int[]> reprint in m_reprints)
                {
                    ReprintTask task = new ReprintTask(reprint.Key, reprint.Value);
                    engines.TaskQueue.QueueTaskAndWait(task, ReprintTimeout);
                    messages.AddRange(task.Messages);
                }
            }
            finally
            {
                engines.Stop(1000, true);
            }
            return messages;
        }
    }

    /// <summary>Counts the rows of a table or view that match a WHERE clause (T-SQL), on the connected database.</summary>
    public static class DbRecordCounter
    {
        /// <summary>Seconds a count may take.</summary>
        public const int StandardTimeout = 30;

        /// <summary>The count; 0 when not connected.</summary>
        public static int Execute(string view, string criteria, int timeout)
        {
            using (Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(false))
            {
                if (session == null) return 0;
                using (DbConnection connection = session.DataLayer.CreateConnection())
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM [" + view + "] WHERE " + criteria;
                    command.CommandTimeout = timeout;
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
        }
    }
}
