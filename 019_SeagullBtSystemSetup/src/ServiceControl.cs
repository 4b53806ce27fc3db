using Seagull.BtSystem.Client;
using Seagull.BtSystem.Setup.Properties;
using System.Windows.Forms;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// The Service page: the data service as the form's refresh thread last read it (name, version,
    /// status, the account it runs under). Nothing on it is edited.
    /// </summary>
    public class ServiceControl : InfoTabPage
    {
        private readonly Label m_name = new Label(), m_version = new Label(), m_status = new Label(), m_account = new Label();
        private readonly ServiceInformation m_info = new ServiceInformation();

        public ServiceControl()
        {
            AddRow(Resources.IDS_DBSETUP_SERVICE_NAME, m_name);
            AddRow(Resources.IDS_DBSETUP_VERSION, m_version);
            AddRow(Resources.IDS_DBSETUP_SERVICE_STATUS, m_status);
            AddRow(Resources.IDS_DBSETUP_SERVICE_ACCOUNT, m_account);
        }

        protected override void ShowInfo(LogDBSetupForm form)
        {
            form.GetServiceInfo(m_info);
            m_name.Text = m_info.Name;
            m_version.Text = m_info.Version;
            m_status.Text = m_info.Status == ServiceStatus.Running ? Resources.IDS_DBSETUP_RUNNING : Resources.IDS_DBSETUP_STOPPED;
            m_account.Text = m_info.Account;
        }
    }
}
