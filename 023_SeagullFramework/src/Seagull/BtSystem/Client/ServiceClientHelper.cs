/*
 * Keeps a client's link to the data service and a local copy of its options. Connect creates one
 * ServerStatelessConnection from the host and port settings and, while no copy is held, loads the
 * options into Contract. The properties and SetTask edit that copy, and SubmitServiceProperties
 * sends its settings and maintenance sections back. The setters create Contract on demand, and
 * Connect reads from the service only while Contract is null, so Connect must come before any
 * change or the service's options are never loaded. The other service calls do nothing or answer
 * false or null while there is no connection.
 */
using System;
using System.Configuration;
using System.Data.Common;
using Seagull.BtSystem.Network;

namespace Seagull.BtSystem.Client
{
    /// <summary>
    /// A client's working copy of the data service's options (Contract) and its connection to the
    /// service: over IPC on this machine, over TCP to another. Ports default to the service's
    /// defaults; appSettings "DataServiceTcpPort" and "DataServiceIpcPort" override them.
    /// </summary>
    public class ServiceClientHelper
    {
        public const string DefaultPlanName = "Maintenance Plan";

        private readonly Peer m_host;
        private ServerStatelessConnection m_connection;
        private XmlDataService m_contract;

        public ServiceClientHelper()
            : this(new Peer(ConnectionInformation.LOCALHOST))
        {
        }

        public ServiceClientHelper(Peer host)
        {
            m_host = host;
            DataServiceSettings defaults = new DataServiceSettings();
            int port;
            // A missing or non-numeric appSetting falls back to the default port.
            TcpPort = int.TryParse(ConfigurationManager.AppSettings["DataServiceTcpPort"], out port) ? port : defaults.TcpPortDataService;
            // Only a missing key falls back; an empty value is kept as an empty port name.
            IpcPortName = ConfigurationManager.AppSettings["DataServiceIpcPort"] ?? defaults.IpcPortDataService;
            SingletonName = defaults.DataServiceSingleton;
            // The transport is chosen from the host's name. Change UseTcp before Connect, since
            // the URL is built only once.
            UseTcp = !Peer.IsLocalName(host.Name);
        }

        public Peer Host { get { return m_host; } }
        public int TcpPort { get; set; }
        public string IpcPortName { get; set; }
        public string SingletonName { get; set; }
        /// <summary>TCP even on this machine (IPC otherwise).</summary>
        public bool UseTcp { get; set; }

        public ServerStatelessConnection DataServiceConnection { get { return m_connection; } }

        /// <summary>The options as last read from the service, with this client's changes.</summary>
        public XmlDataService Contract { get { return m_contract; } }

        public DataServiceSettings Settings { get { return m_contract == null ? null : m_contract.Settings; } }

        public string ConnectionStr
        {
            get { return Settings == null ? null : Settings.ConnectionString; }
            set { EnsureSettings().ConnectionString = value; }
        }

        public string DatabaseName
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                try
                {
                    // A malformed string makes this setter throw ArgumentException, which yields
                    // an empty name.
                    builder.ConnectionString = ConnectionStr ?? string.Empty;
                }
                catch (ArgumentException)
                {
                    return string.Empty;
                }
                object name;
                // Keys compare case-insensitively, so 'Initial Catalog=Labels' gives 'Labels'. The
                // base builder knows no synonyms, so a string that uses only 'Database=' gives an
                // empty name.
                return builder.TryGetValue("initial catalog", out name) ? name as string : string.Empty;
            }
        }

        public bool MaintenanceEnabled
        {
            get { return m_contract != null && m_contract.Maintenance != null && m_contract.Maintenance.Enable; }
            // EnableSpecified is set together with Enable so that the value counts as given when
            // the maintenance section is sent, even when it is false.
            set { EnsureMaintenance().Enable = value; m_contract.Maintenance.EnableSpecified = true; }
        }

        /// <summary>
        /// Makes the connection and, the first time, reads the options from the service.
        /// </summary>
        public bool Connect()
        {
            if (m_connection == null)
            {
                string url = UseTcp
                    ? string.Format("tcp://{0}:{1}/{2}", m_host.Name, TcpPort, SingletonName)
                    : string.Format("ipc://{0}/{1}", IpcPortName, SingletonName);
                m_connection = new ServerStatelessConnection(url);
            }
            if (m_contract == null)
                m_contract = m_connection.GetDataServiceOptions(false, -1);
            return m_contract != null;
        }

        public bool TestServiceConnection()
        {
            // This asks the service for its options without keeping them, so Contract is
            // unchanged.
            return m_connection != null && m_connection.GetDataServiceOptions(false, -1) != null;
        }

        /// <summary>The service's current settings, or null when it cannot be reached.</summary>
        public DataServiceSettings GetLatestSettings()
        {
            if (m_connection == null)
                return null;
            // Passing true makes the service reread its settings file; the result is returned but
            // not stored in Contract.
            XmlDataService options = m_connection.GetDataServiceOptions(true, -1);
            return options == null ? null : options.Settings;
        }

        /// <summary>Reads the system database's version into Contract.Database.</summary>
        public void GetDatabaseVersion()
        {
            if (m_connection == null || m_contract == null)
                return;
            Exception ex = null;
            // This replaces the whole Database section, and on failure Version is null.
            m_contract.Database = new DataServiceDatabase { Version = m_connection.GetDatabaseVersion(ref ex) };
        }

        public bool TestDbAccess(string connectionString, out bool emptyDB)
        {
            emptyDB = false;
            if (m_connection == null)
                return false;
            Exception ex = null;
            // Exceptions stop in ex and are dropped, so false covers both 'no access' and 'could
            // not ask'.
            return m_connection.TestDbAccess(connectionString, out emptyDB, ref ex);
        }

        public bool IsDbUpgradeRequired(object reserved)
        {
            Exception ex = null;
            // Without a connection the answer is false, the same as 'no upgrade needed'.
            return m_connection != null && m_connection.IsDbUpgradeRequired(ref ex);
        }

        /// <summary>Sends the settings and maintenance of Contract to the service, which saves them.</summary>
        public bool SubmitServiceProperties()
        {
            if (m_connection == null || m_contract == null)
                return false;
            // Only the settings and maintenance sections are sent; the Database section filled by
            // GetDatabaseVersion stays local. Both are the same objects as in Contract, so the
            // EnableSpecified change below lands in Contract too.
            XmlDataService options = new XmlDataService { Settings = m_contract.Settings, Maintenance = m_contract.Maintenance };
            if (options.Maintenance != null)
                options.Maintenance.EnableSpecified = true;
            // The result is true only when the service answers Ok; a transport failure comes back
            // as Failed.
            return m_connection.SetServiceProperties(XmlDataService.Serialize(options), null, -1) == SetPropertiesResult.Ok;
        }

        public DataServiceMaintenanceTasksTask GetTask(int index)
        {
            DataServiceMaintenanceTasksTask[] tasks = m_contract == null || m_contract.Maintenance == null ? null : m_contract.Maintenance.Tasks;
            // The result is null for no contract, no task array, or an index outside the array.
            return tasks != null && index >= 0 && index < tasks.Length ? tasks[index] : null;
        }

        public void SetTask(int index, DataServiceMaintenanceTasksTask task)
        {
            DataServiceMaintenance maintenance = EnsureMaintenance();
            // The array grows to index+1 and new gaps stay null, so one task followed by
            // SetTask(3, t) gives four slots with 1 and 2 null. The index must not be negative,
            // since tasks[-1] throws.
            DataServiceMaintenanceTasksTask[] tasks = maintenance.Tasks ?? new DataServiceMaintenanceTasksTask[0];
            if (tasks.Length <= index)
                Array.Resize(ref tasks, index + 1);
            tasks[index] = task;
            // The array is stored back because Array.Resize replaces it with a new one.
            maintenance.Tasks = tasks;
        }

        /// <summary>A daily plan at 2:00 that keeps the statistics up to date.</summary>
        public DataServiceMaintenanceTasksTask GetDefaultMaintenanceTask()
        {
            return new DataServiceMaintenanceTasksTask { Name = DefaultPlanName, Type = EMaintenanceTypes.Maintenance, Recurrence = EMaintenancePeriods.Daily, Time = "02:00" };
        }

        private DataServiceSettings EnsureSettings()
        {
            // Creating the copy here means a later Connect no longer loads the service's options.
            if (m_contract == null)
                m_contract = new XmlDataService();
            if (m_contract.Settings == null)
                m_contract.Settings = new DataServiceSettings();
            return m_contract.Settings;
        }

        private DataServiceMaintenance EnsureMaintenance()
        {
            if (m_contract == null)
                m_contract = new XmlDataService();
            if (m_contract.Maintenance == null)
                m_contract.Maintenance = new DataServiceMaintenance();
            return m_contract.Maintenance;
        }
    }
}
