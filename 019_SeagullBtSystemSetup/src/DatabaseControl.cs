/*
 * A settings tab page fills four labels from the form's connection information each time ShowInfo
 * is called. It also offers a button that asks the form to launch its database wizard, and
 * read-only mode disables that button.
 */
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
    public class DatabaseControl : InfoTabPage
    {
        private readonly Label m_server = new Label(), m_database = new Label(), m_version = new Label(), m_status = new Label();
        private readonly Button m_wizard = new Button();
        /// <summary>
        /// One ConnectionInformation is reused, and the form fills it again on every ShowInfo.
        /// </summary>
        private readonly ConnectionInformation m_info = new ConnectionInformation();
        private bool m_bReadOnly;

        public DatabaseControl()
        {
            AddRow(Resources.IDS_DBSETUP_SERVER, m_server);
            AddRow(Resources.IDS_DBSETUP_DATABASE, m_database);
            AddRow(Resources.IDS_DBSETUP_VERSION, m_version);
            AddRow(Resources.IDS_DBSETUP_CONNECTION, m_status);
            m_wizard.Text = Resources.IDS_DBSETUP_RUN_WIZARD;
            m_wizard.AutoSize = true;
            m_wizard.Click += m_wizard_Click;
            // The button goes in column 1 of a new last row; raising RowCount makes later rows
            // land below it.
            m_panel.Controls.Add(m_wizard, 1, m_panel.RowCount++);
        }

        public override bool ReadOnly
        {
            get { return m_bReadOnly; }
            set { m_bReadOnly = value; m_wizard.Enabled = !value; }
        }

        protected override void ShowInfo(LogDBSetupForm form)
        {
            form.GetConnectionInfo(m_info);
            m_server.Text = m_info.DataSource;
            m_database.Text = m_info.InitialCatalog;
            // A missing version shows as blank; otherwise it has one decimal in the current
            // culture, so 10.5 reads 10,5 where the comma is the separator.
            m_version.Text = m_info.Version.HasValue ? m_info.Version.Value.ToString("0.0", CultureInfo.CurrentCulture) : string.Empty;
            // Connected wins; otherwise only an IsSetup equal to false reads not set up, and
            // anything else reads not connected.
            m_status.Text = m_info.IsConnected ? Resources.IDS_DBSETUP_CONNECTED
                : m_info.IsSetup == false ? Resources.IDS_DBSETUP_NOT_SETUP : Resources.IDS_DBSETUP_NOT_CONNECTED;
        }

        private void m_wizard_Click(object sender, EventArgs e)
        {
            // Does nothing when the page has no form yet.
            if (m_form != null)
                m_form.LaunchWizard();
        }
    }
}
