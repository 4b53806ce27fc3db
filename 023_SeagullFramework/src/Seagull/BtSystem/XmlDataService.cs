using System;
using System.IO;
using System.Xml.Serialization;
using Seagull.BtSystem.Client;

namespace Seagull.BtSystem
{
    /// <summary>
    /// The data service's options, as kept in its settings file (root element DataService) and
    /// handed between the service and its clients: the service settings and the maintenance plans.
    /// A section left null is absent, and a partial document sent to SetServiceProperties
    /// changes only the sections it holds.
    /// </summary>
    [Serializable]
    [XmlRoot("DataService")]
    public class XmlDataService
    {
        public DataServiceSettings Settings;
        public DataServiceMaintenance Maintenance;
        /// <summary>The system database as the service last read it (not written to the file).</summary>
        [XmlIgnore]
        public DataServiceDatabase Database;

        private static readonly XmlSerializer m_serializer = new XmlSerializer(typeof(XmlDataService));

        public static string Serialize(XmlDataService options)
        {
            using (StringWriter writer = new StringWriter())
            {
                m_serializer.Serialize(writer, options);
                return writer.ToString();
            }
        }

        public static XmlDataService Deserialize(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return (XmlDataService)m_serializer.Deserialize(reader);
        }
    }

    [Serializable]
    public class DataServiceSettings
    {
        public int TcpPortDataService = 5160;
        public string IpcPortDataService = "BtSystemDataService";
        public string IpcAuthorizedGroupDataService = "Users";
        /// <summary>The URI the remoted DataService singleton is published under.</summary>
        public string DataServiceSingleton = "DataService";
        /// <summary>Track print jobs through the printer monitor (part 018).</summary>
        public bool EnableDalListener = true;
        public bool PerformancePublish;
        [XmlArrayItem("Printer")]
        public DataServiceSettingsPrinter[] IgnoreStatusPrinters;
        /// <summary>The system database's connection string (SqlClient form).</summary>
        public string ConnectionString;
        public bool SystemDbIsSetup;
        /// <summary>Filled in by the running service.</summary>
        public string ServiceVersion;
        public string ServiceAccount;
    }

    [Serializable]
    public class DataServiceSettingsPrinter
    {
        [XmlAttribute]
        public string ModelName;
    }

    [Serializable]
    public class DataServiceMaintenance
    {
        [XmlAttribute]
        public bool Enable;
        /// <summary>Enable is present (written, or was read); a document without it leaves the flag as it is.</summary>
        [XmlIgnore]
        public bool EnableSpecified;
        [XmlArrayItem("Task")]
        public DataServiceMaintenanceTasksTask[] Tasks;
    }

    /// <summary>
    /// One maintenance plan: what it does and when it runs.
    /// </summary>
    [Serializable]
    public class DataServiceMaintenanceTasksTask
    {
        public string Name;
        public EMaintenanceTypes Type;
        public EMaintenancePeriods Recurrence;
        /// <summary>Time of day, "HH:mm".</summary>
        public string Time = "02:00";
        public DayOfWeek Weekday;
        public int DayOfMonth = 1;
        /// <summary>The backup file a Backup writes and a Restore reads; Maintenance backs up there too when set.</summary>
        public string BackupFile;
        /// <summary>Records older than this many days go in a Purge (and in Maintenance when above zero).</summary>
        public int PurgeDays;

        public TimeSpan TimeOfDay
        {
            get
            {
                TimeSpan time;
                return TimeSpan.TryParse(Time, out time) ? time : TimeSpan.Zero;
            }
        }
    }

    [Serializable]
    public class DataServiceDatabase
    {
        public string Version;
    }
}
