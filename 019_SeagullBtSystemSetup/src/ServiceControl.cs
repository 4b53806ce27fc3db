using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Setup.Properties;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// The Service page: the data service as the form's refresh thread last read it (name, version,
    /// status, the account it runs under). Nothing on it is edited.
    /// </summary>
    public class ServiceControl : UserControl, ILogDBSetupTabPage
    {
        private readonly Label m_name = new Label(), m_version = new Label(), m_status = new Label(), m_account = new Label();
        private readonly Timer m_timer = new Timer { Interval = 500 };
        private readonly ServiceInformation m_info = new ServiceInformation();
        private LogDBSetupForm m_form;

        public ServiceControl()
        {
            Size = new System.Drawing.Size(400, 300);
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            DatabaseControl.AddRow(panel, Resources.IDS_DBSETUP_SERVICE_NAME, m_name);
            DatabaseControl.AddRow(panel, Resources.IDS_DBSETUP_VERSION, m_version);
            DatabaseControl.AddRow(panel, Resources.IDS_DBSETUP_SERVICE_STATUS, m_status);
            DatabaseControl.AddRow(panel, Resources.IDS_DBSETUP_SERVICE_ACCOUNT, m_account);
            Controls.Add(panel);
            m_timer.Tick += (sender, e) => ShowInfo();
        }

        public bool ReadOnly { get; set; }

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
            m_form.GetServiceInfo(m_info);
            m_name.Text = m_info.Name;
            m_version.Text = m_info.Version;
            m_status.Text = m_info.Status == ServiceStatus.Running ? Resources.IDS_DBSETUP_RUNNING : Resources.IDS_DBSETUP_STOPPED;
            m_account.Text = m_info.Account;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
