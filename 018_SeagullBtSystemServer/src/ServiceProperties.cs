using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// The data service's options (XmlDataService), kept in its settings file: appSettings
    /// "DataServiceSettingsFile", else DataService.xml beside the program. Read on first use.
    /// </summary>
    public static class ServiceProperties
    {
        private static readonly object m_lock = new object();
        private static XmlDataService m_options;
        private static string m_fileName;

        public static string FileName
        {
            get
            {
                return m_fileName ?? ConfigurationManager.AppSettings["DataServiceSettingsFile"]
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataService.xml");
            }
            set { m_fileName = value; m_options = null; }
        }

        public static XmlDataService DataServiceOptions
        {
            get
            {
                lock (m_lock)
                {
                    if (m_options == null)
                        Load();
                    return m_options;
                }
            }
        }

        public static DataServiceSettings DataServiceSettings { get { return DataServiceOptions.Settings; } }

        /// <summary>Reads the settings file; a missing file gives the defaults.</summary>
        public static void Load()
        {
            lock (m_lock)
            {
                XmlDataService options = File.Exists(FileName) ? XmlDataService.Deserialize(File.ReadAllText(FileName)) : new XmlDataService();
                if (options.Settings == null)
                    options.Settings = new DataServiceSettings();
                if (options.Maintenance == null)
                    options.Maintenance = new DataServiceMaintenance();
                m_options = options;
            }
        }

        public static void Save()
        {
            lock (m_lock)
            {
                XmlDataService options = DataServiceOptions;
                options.Maintenance.EnableSpecified = true;
                File.WriteAllText(FileName, XmlDataService.Serialize(new XmlDataService { Settings = options.Settings, Maintenance = options.Maintenance }));
            }
        }

        /// <summary>Puts the settings into effect: the system database's connection, the service's identity.</summary>
        public static void Apply(bool bRefreshMaintenance)
        {
            DataServiceSettings settings = DataServiceSettings;
            if (!string.IsNullOrEmpty(settings.ConnectionString))
                EntityFactory.ConnectionString = settings.ConnectionString;
            settings.ServiceVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            settings.ServiceAccount = Environment.UserDomainName + "\\" + Environment.UserName;
            if (bRefreshMaintenance && DataServiceSingleton.Maintenance != null)
                DataServiceSingleton.Maintenance.Refresh();
        }

        /// <summary>
        /// Takes the sections an XmlDataService document holds: Settings whole; of Maintenance the
        /// Enable flag when it is given (EnableSpecified) and the
        /// plans when given. Then saves and applies them.
        /// </summary>
        public static SetPropertiesResult Merge(string xml)
        {
            XmlDataService given;
            try
            {
                given = XmlDataService.Deserialize(xml);
            }
            catch (InvalidOperationException)
            {
                return SetPropertiesResult.InvalidSettings;
            }
            lock (m_lock)
            {
                XmlDataService options = DataServiceOptions;
                if (given.Settings != null)
                    options.Settings = given.Settings;
                if (given.Maintenance != null)
                {
                    if (given.Maintenance.EnableSpecified)
                        options.Maintenance.Enable = given.Maintenance.Enable;
                    if (given.Maintenance.Tasks != null)
                        options.Maintenance.Tasks = given.Maintenance.Tasks;
                }
                Save();
            }
            Apply(false);
            return SetPropertiesResult.Ok;
        }
    }

    /// <summary>Where the data service stands.</summary>
    public static class ServerState
    {
        public enum States { Stopped, Starting, Running, Stopping }

        public static States State { get; set; }
    }

    /// <summary>
    /// The print engine's requests to the data service. Once stopped (the service is going down)
    /// no request is taken, so the engine keeps its print jobs instead of having them deleted.
    /// </summary>
    public static class BtRequestManager
    {
        private static volatile bool m_stopped;

        public static bool IsStopped { get { return m_stopped; } }

        public static void Start() { m_stopped = false; }

        public static void Stop() { m_stopped = true; }
    }
}
