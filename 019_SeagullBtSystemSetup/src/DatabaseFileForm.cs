using System;
using System.Windows.Forms;
using Seagull.BtSystem.Setup.Properties;
using Seagull.Framework.Controls;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Asks for a file on the database server's disk (a backup to write or restore from), where the
    /// local file dialogs cannot look: its path is typed as the server sees it.
    /// </summary>
    public class DatabaseFileForm : FrameworkForm
    {
        private readonly TextBox m_file = new TextBox { Width = 360 };
        private readonly Button m_ok = new Button(), m_cancel = new Button();

        public DatabaseFileForm(string title, string fileName)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_file.Text = fileName ?? string.Empty;
            m_ok.Text = Resources.IDS_DBSETUP_OK;
            m_cancel.Text = Resources.IDS_DBSETUP_CANCEL;
            m_cancel.DialogResult = DialogResult.Cancel;
            m_ok.Click += m_ok_Click;

            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8), Dock = DockStyle.Fill };
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(m_ok);
            buttons.Controls.Add(m_cancel);
            panel.Controls.Add(new Label { Text = Resources.IDS_DBSETUP_FILE_ON_SERVER, AutoSize = true });
            panel.Controls.Add(m_file);
            panel.Controls.Add(buttons);
            Controls.Add(panel);
            AcceptButton = m_ok;
            CancelButton = m_cancel;
        }

        /// <summary>The file's full path on the server.</summary>
        public string FileName
        {
            get { return m_file.Text.Trim(); }
        }

        private void m_ok_Click(object sender, EventArgs e)
        {
            if (FileName.Length == 0)
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
