/*
 * Holds one shared set of wizard state: static defaults and file paths derived from the program
 * assembly's folder, plus the user's choices about SQL instance, database, credentials and data
 * service settings. Paired existing and new data-source helpers feed the Final* properties, which
 * pick a side by InstallNewSqlInstance. FinalDatabaseName picks by CreateNewDatabase and
 * CreateSchemaOnly. GetConnectionString builds its string from those Final* values. Initialize
 * resets the per-run choices, and a list of recently used SQL servers is loaded from and saved to
 * the current user's registry.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Net;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Generic;
using System.Security.Principal;
using System.Management;
using System.Data.Common;
using Seagull.BtSystem.UI;
using Microsoft.Win32;
using Seagull.Framework.Utility;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Wizard.LogDb
{
	sealed class WizardConfiguration
	{
		internal static readonly string INITIAL_CATALOG = "initial catalog";
		internal static readonly string DATA_SOURCE = "data source";
		internal static readonly string USERID = "user id";
		internal static readonly string INTEGRATED_SECURITY = "integrated security";
		internal static readonly string SSPI = "SSPI";
		internal static readonly string PASSWORD = "password";
		internal static readonly string WINDOWS_AUTHENTICATION = "Windows";
		internal static readonly string SQL_AUTHENTICATION = "SQL";
		internal static readonly string INSTALL_SQL_EXPRESS = "InstallSQLExpress";
		internal static readonly string LOCALHOST = "localhost";
		internal static readonly string SQLEXPRESS_EXE = "sqlexpr.exe";
		internal static readonly string SQLEXPRESS_EXE32 = "sqlexpr32.exe";
		
		private static readonly string m_windowsUser = Environment.UserDomainName + Path.DirectorySeparatorChar + Environment.UserName;
		private static readonly string m_defaultInstanceName = BtStrings.IDS_BARTENDER;
		private static readonly string m_defaultDBName = BtStrings.IDS_BARTENDER;
		private static readonly string m_defaultServerName = Environment.MachineName;
		/// <summary>
		/// These four start empty and are filled in by the static constructor.
		/// </summary>
		private static readonly string m_programPath = string.Empty;
		private static readonly string m_databasePath = string.Empty;
		private static readonly string m_createDBSqlFile = string.Empty;
		private static readonly string m_upgradeDBSqlFile = string.Empty;
		private static readonly string m_defaultLogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull", "System") + Path.DirectorySeparatorChar;
		/// <summary>
		/// Characters that callers can trim from the ends of a data-source string.
		/// </summary>
		private static readonly char[] m_dataSourceTrimChars = new char[] { Path.DirectorySeparatorChar, ' ' };
		private static readonly Peer m_defaultPeer = new Peer(Utils.LocalMachineName);
		// Without an entry assembly (the wizard run inside another host) its own assembly stands for the program.
		private static readonly Assembly m_programAssembly = Assembly.GetEntryAssembly() ?? typeof(WizardConfiguration).Assembly;
		/// <summary>
		/// The version comes from whichever assembly defines the named wizard type, not from
		/// ProgramAssembly.
		/// </summary>
		private static readonly Version m_wizardVersion = Assembly.GetAssembly(Type.GetType("Seagull.BtSystem.Wizard.LogDb.LogDBWizard")).GetName().Version;
		public static readonly int SQLServer2005Version = 9;
		public static readonly int SQLServer2008Version = 10;
		public static readonly int SQLServer2008R2VersionMinor = 50;
		public static readonly int SQLServer2012Version = 11;
		public static readonly string RegistryPath = "Software\\BrivaTia\\System\\DbWizard";
		private static readonly string MRUKeyPath = "UserRoot:MRU";
		private static readonly string SQLServerKey = "SQL Server Name";

		/// <summary>
		/// Singleton instance.
		/// </summary>		
		private static WizardConfiguration m_Instance = new WizardConfiguration();

		private Logger m_Logger;
		private SeagullMessage.MsgNum? m_initializationErrMsg = null;
		private string[] m_initializationErrors = null;
		/// <summary>
		/// Names for an existing server; the Final* properties use this helper when
		/// InstallNewSqlInstance is false.
		/// </summary>
		private SqlDSNameHelper m_DataSourceNameHelper = new SqlDSNameHelper(DefaultServerName, DefaultInstanceName);
		/// <summary>
		/// Names for a newly installed instance; the Final* properties use this helper when
		/// InstallNewSqlInstance is true.
		/// </summary>
		private SqlDSNameHelper m_newDataSourceNameHelper = new SqlDSNameHelper(DefaultServerName, DefaultInstanceName);
		private Peer m_bssHost = DefaultPeer;
		private string m_bssDatabase;
		private string m_bssUsername;
		private string m_bssPassword;
		private ESqlAuthenticationType m_bssAuthentication;
		private DataServiceMaintenance m_maintenanceSettings = null;
		private DataServiceMaintenance m_bssMaintenance = null;
		private bool m_bBssDatabaseSetup = false;
		/// <summary>
		/// The data service's own data source, filled by ParseBssConnectionString and compared in
		/// GetActiveMaintenance.
		/// </summary>
		private SqlDSNameHelper m_bssDataSourceNameHelper = new SqlDSNameHelper(DefaultServerName, DefaultInstanceName);

		internal static string DefaultInstanceName { get { return WizardConfiguration.m_defaultInstanceName; } }
		internal static string DefaultDBName { get { return WizardConfiguration.m_defaultDBName; } }
		internal static string DefaultServerName { get { return WizardConfiguration.m_defaultServerName; } }
		internal static string ProgramPath { get { return WizardConfiguration.m_programPath; } }
		internal static string DatabasePath { get { return WizardConfiguration.m_databasePath; } }
		internal static string CreateDBSqlFile { get { return WizardConfiguration.m_createDBSqlFile; } }
		internal static string UpgradeDBSqlFile { get { return WizardConfiguration.m_upgradeDBSqlFile; } }
		internal static string DefaultLogPath { get { return WizardConfiguration.m_defaultLogPath; } }
		internal static char[] DataSourceTrimChars { get { return WizardConfiguration.m_dataSourceTrimChars; } }
		internal static string WindowsUser { get { return WizardConfiguration.m_windowsUser; } }
		internal static Peer DefaultPeer { get { return m_defaultPeer; } }
		internal static Assembly ProgramAssembly { get { return m_programAssembly; } }
		internal static Version WizardVersion { get { return m_wizardVersion; } }

		/// <summary>
		/// Resets the per-run choices to their defaults. It leaves installer version numbers,
		/// Facets, all Bss* settings, maintenance settings, the MRU list, UICulture,
		/// ForcedInteractiveMode and the upgrade flags untouched.
		/// </summary>
		internal void Initialize()
		{
			SilentMode = false;
			UpgradeOnlyMode = false;
			PassiveMode = false;
			SetupAttempted = false;
			SetupSuccess = false;
			DoBackup = true;
			m_initializationErrMsg = null;
			m_initializationErrors = null;
			InstallNewSqlInstance = true;
			SqlInstallerPath = string.Empty;
			SqlInstallerExists = false;
			AllowRemoteSqlConnections = false;
			// Fresh helpers discard any server or instance names set earlier.
			m_DataSourceNameHelper = new SqlDSNameHelper(DefaultServerName, DefaultInstanceName);
			m_newDataSourceNameHelper = new SqlDSNameHelper(DefaultServerName, DefaultInstanceName);
			SqlInstallAttempted = false;
			SqlInstallSuccess = false;
			CreateNewDatabase = false;
			ExistingDatabaseName = DefaultDBName;
			NewDatabaseName = DefaultDBName;
			SchemaDatabaseName = DefaultDBName;
			DatabaseServerLoginError = false;
			SqlAuthenticationType = ESqlAuthenticationType.Windows;
			UserName = string.Empty;
			Password = string.Empty;
			DatabaseServerConnected = false;
			CreateSchemaOnly = false;
		}

		/// <summary>
		/// An explicit path is used as given. With a null or empty path, sqlexpr.exe in the
		/// Database folder is tried first, then sqlexpr32.exe. For example, with the program in
		/// C:\App the first try is C:\App\Database\sqlexpr.exe. If neither exists, the path stays
		/// on the 32-bit name and SqlInstallerExists is false.
		/// </summary>
		internal void InitializeSqlServerInstallerPath(string sPath)
		{
			if (!string.IsNullOrEmpty(sPath)) {
				SqlInstallerPath = sPath;
				SqlInstallerExists = File.Exists(SqlInstallerPath);
			} else {
				//During debugging, we may know whether we are running 32 or 64 bit,
				//but we can't know for sure which bts we will find during setup,
				//so look in the local folder for both.
				SqlInstallerPath = DatabasePath + SQLEXPRESS_EXE;
				SqlInstallerExists = File.Exists(SqlInstallerPath);
				if (!SqlInstallerExists) {
					SqlInstallerPath = DatabasePath + SQLEXPRESS_EXE32;
					SqlInstallerExists = File.Exists(SqlInstallerPath);
				}
			}
		}

		internal static WizardConfiguration Instance
		{
			get
			{
				return m_Instance;
			}
		}

		/// <summary>
		/// Runs after all static field initializers, including the singleton. DatabasePath ends
		/// with a separator, so the script names can be appended directly.
		/// </summary>
		static WizardConfiguration()
		{
			m_programPath = Path.GetDirectoryName(ProgramAssembly.Location);
			m_databasePath = m_programPath + Path.DirectorySeparatorChar + "Database" + Path.DirectorySeparatorChar;
			m_createDBSqlFile = m_databasePath + "CreateDB.sql";
			m_upgradeDBSqlFile = m_databasePath + "UpgradeDB.sql";
		}

		/// <summary>
		/// Private, so the static m_Instance field is the only instance.
		/// </summary>
		private WizardConfiguration()
		{
			m_Logger = Logger.Instance;
			SQLServerMRUList = new List<ServerSelectionInfo>();
		}

		internal CultureInfo UICulture{get;set;}
		internal bool SilentMode{get;set;}
		internal bool ForcedInteractiveMode{get;set;}
		internal bool UpgradeOnlyMode{get;set;}
		internal bool PassiveMode{get;set;}
		internal bool SetupAttempted{get;set;}
		internal bool SetupSuccess{get;set;}
		internal SeagullMessage.MsgNum? InitializationErrorMsg{get{return m_initializationErrMsg;}set{m_initializationErrMsg = value;}}
		internal string[] InitializationErrors { get { return m_initializationErrors; } set { m_initializationErrors = value; } }
		internal bool InstallNewSqlInstance{get;set;}
		internal string SqlInstallerPath{get;set;}
		internal bool SqlInstallerExists{get;set;}
		internal int SqlInstallerVersionMajor { get; set; }
		internal int SqlInstallerVersionMinor { get; set; }
		/// <summary>
		/// Major 0, the value when no version was read, makes this and the other two version checks
		/// false.
		/// </summary>
		internal bool IsSQLServer2008OrGreater { get { return (SqlInstallerVersionMajor >= SQLServer2008Version); } }
		/// <summary>
		/// For example, 10.50 passes, 10.0 fails and 11.0 passes through the 2012 check.
		/// </summary>
		internal bool IsSQLServer2008R2OrGreater
		{
			get
			{
				if (IsSQLServer2012OrGreater) { return true; }
				return ((SqlInstallerVersionMajor == SQLServer2008Version) && (SqlInstallerVersionMinor >= SQLServer2008R2VersionMinor));
			}
		}
		internal bool IsSQLServer2012OrGreater { get { return (SqlInstallerVersionMajor >= SQLServer2012Version); } }
		internal bool AllowRemoteSqlConnections{get;set;}
		internal string ExistingDataSourceServerName{get{return m_DataSourceNameHelper.ServerName;}set{m_DataSourceNameHelper.ServerName = value;}}
		internal string ExistingDataSourceInstanceName{get{return m_DataSourceNameHelper.InstanceName;}set{m_DataSourceNameHelper.InstanceName = value;}}
		internal string ExistingDataSourceName{get{return m_DataSourceNameHelper.FullName;}set{m_DataSourceNameHelper.FullName = value;}}
		internal string NewDataSourceServerName{get{return m_newDataSourceNameHelper.ServerName;}set{m_newDataSourceNameHelper.ServerName = value;}}
		internal string NewDataSourceInstanceName{get{return m_newDataSourceNameHelper.InstanceName;}set{m_newDataSourceNameHelper.InstanceName = value;}}
		internal string NewDataSourceName{get{return m_newDataSourceNameHelper.FullName;}set{m_newDataSourceNameHelper.FullName = value;}}
		/// <summary>
		/// These three read the new-instance helper when InstallNewSqlInstance is true and the
		/// existing-server helper otherwise, so the same flag decides both pages' meaning.
		/// </summary>
		internal string FinalDataSourceServerName{get{return InstallNewSqlInstance ? m_newDataSourceNameHelper.ServerName:m_DataSourceNameHelper.ServerName;}}
		internal string FinalDataSourceInstanceName{get{return InstallNewSqlInstance ? m_newDataSourceNameHelper.InstanceName:m_DataSourceNameHelper.InstanceName;}}
		/// <summary>
		/// Uses the generic local form of the name, not FullName, so it can differ from
		/// NewDataSourceName or ExistingDataSourceName.
		/// </summary>
		internal string FinalDataSourceName{get{return InstallNewSqlInstance ? m_newDataSourceNameHelper.FullGenericLocalName:m_DataSourceNameHelper.FullGenericLocalName;}}
		internal bool SqlInstallAttempted{get;set;}
		internal bool SqlInstallSuccess{get;set;}
		internal bool CreateNewDatabase{get;set;}
		internal bool CreateSchemaOnly{get;set;}
		internal string ExistingDatabaseName{get;set;}
		internal string NewDatabaseName{get;set;}
		internal string SchemaDatabaseName{get;set;}
		/// <summary>
		/// CreateNewDatabase wins over CreateSchemaOnly; with neither set the existing database
		/// name is used.
		/// </summary>
		internal string FinalDatabaseName{get{if(CreateNewDatabase){return NewDatabaseName;}else if(CreateSchemaOnly){return SchemaDatabaseName;}else{return ExistingDatabaseName;}}}
		internal bool DatabaseServerLoginError{get;set;}
		internal DatabaseFacets Facets{get;set;}
		internal ESqlAuthenticationType SqlAuthenticationType{get;set;}
		internal string UserName{get;set;}
		internal string Password{get;set;}
		internal bool DatabaseServerConnected{get;set;}
		internal List<ServerSelectionInfo> SQLServerMRUList {get;private set;}
		internal bool NeedDelayedConnectionFailedMessage { get; set; }
		internal Peer BssHost
		{
			get { return m_bssHost; }
			set
			{
				// A null peer or a peer with a null name throws ArgumentException. A local name is
				// replaced by DefaultPeer, so BssHostIsRemote then sees the local machine.
				if (value != null && value.Name != null)
				{
					//Is it local?
					if (IsLocalNetworkHost(value.Name))
					{ m_bssHost = DefaultPeer; }
					else
					{ m_bssHost = value; }
				}
				else
				{ throw new ArgumentException(); }
			}
		}
		internal string BssDataSourceServerName { get { return m_bssDataSourceNameHelper.ServerName; } set { m_bssDataSourceNameHelper.ServerName = value; } }
		internal string BssDataSourceInstanceName { get { return m_bssDataSourceNameHelper.InstanceName; } set { m_bssDataSourceNameHelper.InstanceName = value; } }
		internal string BssDataSourceName { get { return m_bssDataSourceNameHelper.FullName; } set { m_bssDataSourceNameHelper.FullName = value; } }
		internal string BssDatabase { get { return m_bssDatabase; } set { m_bssDatabase = value; } }
		internal string BssUsername { get { return m_bssUsername; } set { m_bssUsername = value; } }
		internal string BssPassword { get { return m_bssPassword; } set { m_bssPassword = value; } }
		internal ESqlAuthenticationType BssAuthentication { get { return m_bssAuthentication; } set { m_bssAuthentication = value; } }
		internal DataServiceMaintenance MaintenanceSettings
		{
			get 
			{
				// Built on first read with one default task and Enable set to true. Setting null
				// makes the next read build a new default.
				if (m_maintenanceSettings == null) {
					m_maintenanceSettings = new DataServiceMaintenance();

					DataServiceMaintenanceTasksTask task = new DataServiceMaintenanceTasksTask();
					m_maintenanceSettings.Tasks = new DataServiceMaintenanceTasksTask[] { task };
					m_maintenanceSettings.Enable = true;
				}
				return m_maintenanceSettings;
			}
			set { m_maintenanceSettings = value; }
		}
		internal DataServiceMaintenance BssMaintenance { get { return m_bssMaintenance; } set { m_bssMaintenance = value; } }
		internal bool BssSystemDbIsSetup { get { return m_bBssDatabaseSetup; } set { m_bBssDatabaseSetup = value; } }
		/// <summary>
		/// Compares host names case-insensitively against the local default peer.
		/// </summary>
		internal bool BssHostIsRemote { get { return !StringUtility.EqualInvariantCultureIgnoreCase(BssHost.Name, WizardConfiguration.DefaultPeer.Name); } }
		internal bool BssDBIsLocal { get { return SqlDSNameHelper.IsLocalSQLServer(BssDataSourceServerName); } }
		internal bool UpgradeRequired { get; set; }
		internal bool UpgradeIsBackwardsCompatible { get; set; }
		internal bool DoUpgrade { get; set; }
		internal bool DoBackup { get; set; }



		/// <summary>
		/// Builds the string from the Final* values. Windows authentication adds integrated
		/// security=SSPI, and any other type adds user id and password. With bSpecifyDatabase false
		/// no initial catalog is written, so the login's default database applies.
		/// </summary>
		internal string GetConnectionString(bool bSpecifyDatabase)
		{
			DbConnectionStringBuilder bldr = new DbConnectionStringBuilder();
			bldr[DATA_SOURCE] = FinalDataSourceName;
			if (ESqlAuthenticationType.Windows == SqlAuthenticationType)
			{
				bldr[INTEGRATED_SECURITY] = SSPI;
			}
			else
			{
				bldr[USERID] = UserName;
				bldr[PASSWORD] = Password;
			}

			if (bSpecifyDatabase)
			{
				bldr[INITIAL_CATALOG] = FinalDatabaseName;
			}
			return bldr.ConnectionString;
		}

		/// <summary>
		/// Read the data source, database and credentials of the data service from its connection string.
		/// </summary>
		internal bool ParseBssConnectionString(string sConnection)
		{
			bool bResult = false;
			try
			{
				DbConnectionStringBuilder csBldr = new DbConnectionStringBuilder();
				csBldr.ConnectionString = sConnection;

				if (csBldr.ContainsKey(DATA_SOURCE))
				{
					BssDataSourceName = csBldr[DATA_SOURCE] as string;
				}
				if (csBldr.ContainsKey(INITIAL_CATALOG))
				{
					m_bssDatabase = csBldr[INITIAL_CATALOG] as string;
				}

				// Only the presence of the key is checked, so any integrated security value
				// selects Windows authentication and clears the credentials.
				if (csBldr.ContainsKey(INTEGRATED_SECURITY))
				{
					//Our installer will only allow SSPI, but it doesn't hurt anything
					//to be nicer.
					m_bssAuthentication = ESqlAuthenticationType.Windows;
					m_bssUsername = string.Empty;
					m_bssPassword = string.Empty;
				}
				else
				{
					m_bssAuthentication = ESqlAuthenticationType.SqlServer;
					// Without a user id, both the user name and the password keep their earlier
					// values; the password is only read when a user id is present.
					if (csBldr.ContainsKey(USERID))
					{
						m_bssUsername = csBldr[USERID] as string;
						if (csBldr.ContainsKey(PASSWORD))
						{
							m_bssPassword = csBldr[PASSWORD] as string;
						}
					}
				}
				bResult = true;
			}
			catch { }
			return bResult; 
		}

		internal bool IsNonExpiredProfessional()
		{
			// Registry data is refreshed first so the check reflects the current license state.
			BarTenderLicensingRegistryInfo.Refresh();
			return (BarTenderLicensingRegistryInfo.IsPro() && !BarTenderLicensingRegistryInfo.IsExpiredTrial());
		}

		internal bool IsAutomationEditionOrBetterOrNonExpiredTrial()
		{
			return true;
		}

		internal bool IsValidDatabaseName(string sName)
		{
			return DatabaseNameValidator.IsValid(sName);
		}

		internal DataServiceMaintenance GetActiveMaintenance()
		{
			// The data service's maintenance is used only when the final data source matches the
			// service's full name or its generic local name, and only if it is set. Otherwise the
			// default from MaintenanceSettings applies.
			DataServiceMaintenance maint = null;
			if (FinalDataSourceName == BssDataSourceName ||
				FinalDataSourceName == m_bssDataSourceNameHelper.FullGenericLocalName) {
				maint = BssMaintenance;
			}
			if (maint == null) {
				maint = MaintenanceSettings;	//Default value is created
			}
			return maint;
		}

		internal bool IsLocalNetworkHost(string sHostName)
		{
			// localhost matches in any case, but the DNS host name comparison is exact, so the
			// same name in different letter case is not treated as local.
			if (StringUtility.EqualInvariantCultureIgnoreCase(LOCALHOST, sHostName))
			{ return true; }
			return (sHostName == Dns.GetHostName());
		}

		/// <summary>
		/// Clears the list first, so a missing key or a value that is not a string array leaves it
		/// empty. Entries that FromString rejects are dropped.
		/// </summary>
		internal void LoadSQLServerMRUs()
		{
			SQLServerMRUList.Clear();
			using (RegistryKey mruKey = RegistryUtility.OpenKeyReadOnly(RegistryPath, MRUKeyPath)) {
				if (mruKey != null) {
					string [] serverNames = mruKey.GetValue(SQLServerKey) as string[];
					if (serverNames != null && serverNames.Length > 0) {
						foreach (string serverName in serverNames) {
							ServerSelectionInfo info = new ServerSelectionInfo();
							if (info.FromString(serverName)) {
								SQLServerMRUList.Add(info);
							}
						}
					}
				}
			}
		}

		internal void SaveSQLServerMRUs()
		{
			// An empty list writes nothing, so whatever value was saved earlier stays in the
			// registry.
			if (SQLServerMRUList.Count == 0) {
				return;
			}

			List<string> serverStrings = new List<string>();
			foreach(ServerSelectionInfo serverInfo in SQLServerMRUList)
			{
				serverStrings.Add(serverInfo.ToString());
			}

			using (RegistryKey regKey = RegistryUtility.CreateKey(RegistryPath, MRUKeyPath)) {
				regKey.SetValue(SQLServerKey, serverStrings.ToArray());
			}
		}

		/// <summary>
		/// A matching entry is updated in place and keeps its position. A new entry goes to the
		/// front after the list is trimmed to 10. For example, 10 entries stay 10 and become 11
		/// after the insert, so the list can reach 11.
		/// </summary>
		internal void AddOrUpdateSQLServerMRU(ServerSelectionInfo serverInfo)
		{
			foreach(ServerSelectionInfo aServerInfo in SQLServerMRUList)
			{
				if (aServerInfo.Equals(serverInfo))
				{
					aServerInfo.CopyFrom(serverInfo);
					return;
				}
			}
			while(SQLServerMRUList.Count > 10)
			{
				SQLServerMRUList.RemoveAt(SQLServerMRUList.Count - 1);
			}
			SQLServerMRUList.Insert(0, serverInfo);
		}
	}
}
