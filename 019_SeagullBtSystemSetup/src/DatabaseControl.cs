using System;
using System.Globalization;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Setup.Properties;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// The Database page: the system database the data service uses, as the form's refresh thread
    /// last read it (server, database, version, connection), and the button that runs the database
    /// wizard again.
    /// </summary>
    public class DatabaseControl : UserControl, ILogDBSetupTabPage
    {
        private readonly Label m_server = new Label(), m_database = new Label(), m_version = new Label(), m_status = new Label();
        private readonly Button m_wizard = new Button();
        private readonly Timer m_timer = new Timer { Interval = 500 };
        private readonly ConnectionInformation m_info = new ConnectionInformation();
        private LogDBSetupForm m_form;
        private bool m_bReadOnly;

        public DatabaseControl()
        {
            Size = new System.Drawing.Size(400, 300);
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(panel, Resources.IDS_DBSETUP_SERVER, m_server);
            AddRow(panel, Resources.IDS_DBSETUP_DATABASE, m_database);
            AddRow(panel, Resources.IDS_DBSETUP_VERSION, m_version);
            AddRow(panel, Resources.IDS_DBSETUP_CONNECTION, m_status);
            m_wizard.Text = Resources.IDS_DBSETUP_RUN_WIZARD;
            m_wizard.AutoSize = true;
            m_wizard.Click += m_wizard_Click;
            panel.Controls.Add(m_wizard, 1, panel.RowCount++);
            Controls.Add(panel);
            m_timer.Tick += (sender, e) => ShowInfo();
        }

        internal static void AddRow(TableLayoutPanel panel, string prompt, Label value)
        {
            value.AutoSize = true;
            panel.Controls.Add(new Label { Text = prompt, AutoSize = true }, 0, panel.RowCount);
            panel.Controls.Add(value, 1, panel.RowCount++);
        }

        public bool ReadOnly
        {
            get { return m_bReadOnly; }
            set { m_bReadOnly = value; m_wizard.Enabled = !value; }
        }

        public void Init(LogDBSetupForm theForm)
        {
            m_form = theForm;
            ShowInfo();
        }

        public void Active(bool bOnOff)
        {
            if (bOnOff)
            {
                ShowInfo();
                m_timer.Start();
            }
            else
            {
                m_timer.Stop();
            }
        }

        public bool IsValid() { return true; }

        public void Save() { }

        public void CancelSave() { }

        private void ShowInfo()
        {
            if (m_form == null)
                return;
            m_form.GetConnectionInfo(m_info);
            m_server.Text = m_info.DataSource;
            m_database.Text = m_info.InitialCatalog;
            m_version.Text = m_info.Version.HasValue ? m_info.Version.Value.ToString("0.0", CultureInfo.CurrentCulture) : string.Empty;
            m_status.Text = m_info.IsConnected ? Resources.IDS_DBSETUP_CONNECTED
                : m_info.IsSetup == false ? Resources.IDS_DBSETUP_NOT_SETUP : Resources.IDS_DBSETUP_NOT_CONNECTED;
        }

        private void m_wizard_Click(object sender, EventArgs e)
        {
            if (m_form != null)
                m_form.LaunchWizard();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
