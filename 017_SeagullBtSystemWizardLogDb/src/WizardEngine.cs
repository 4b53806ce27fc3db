namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Data;
	using System.Data.Common;
	using System.Diagnostics;
	using System.IO;
	using Seagull.BtSystem.Client;
	using Seagull.BtSystem.DataAccess;
	using Seagull.BtSystem.DataAccess.SqlClient;
	using Seagull.BtSystem.UI;

	/// <summary>
	/// The wizard's work on the database server: finding servers and databases, checking whether a
	/// database needs an upgrade, and setting the database up. The steps and pages call it.
	/// </summary>
	internal sealed class WizardEngine
	{
		private static readonly WizardEngine m_instance = new WizardEngine();
		private static readonly string[] SystemDatabases = { "information_schema", "mysql", "performance_schema", "sys" };
		private const string cnsDownloadUrl = "https://www.microsoft.com/sql-server/sql-server-downloads";
		private readonly WizardConfiguration m_config = WizardConfiguration.Instance;
		private readonly Logger m_logger = Logger.Instance;
		private List<string> m_sqlInstances;
		private ServiceClientHelper m_service;

		public static WizardEngine Instance { get { return m_instance; } }

		/// <summary>Set when the server or login changed since the databases were last listed.</summary>
		public bool EnumerationNeeded { get; set; }

		public bool UpgradeIsBackwardsCompatible { get; private set; }

		/// <summary>
		/// The SQL Server instances of this computer that answer: the product's default instance is
		/// tried once with the Windows login.
		/// </summary>
		public List<string> SqlInstances
		{
			get
			{
				if (m_sqlInstances == null)
				{
					m_sqlInstances = new List<string>();
					m_logger.Verbose(LogStrings.IDS_SEARCHING_FOR_LOCAL_INSTANCES);
					string instance = new SqlDSNameHelper(WizardConfiguration.DefaultServerName, WizardConfiguration.DefaultInstanceName).FullName;
					DbConnectionStringBuilder bldr = new DbConnectionStringBuilder();
					bldr[WizardConfiguration.DATA_SOURCE] = instance;
					bldr[WizardConfiguration.INTEGRATED_SECURITY] = WizardConfiguration.SSPI;
					bldr["connect timeout"] = 5;
					try
					{
						using (DbConnection connection = Open(bldr.ConnectionString))
						{
							m_sqlInstances.Add(instance);
							m_logger.Verbose(string.Format(LogStrings.IDS_FOUND_LOCAL_INSTANCE, instance));
						}
					}
					catch (Exception e)
					{
						m_logger.Verbose(string.Format(LogStrings.IDS_IS_NOT_CONNECTED, instance, e.Message));
					}
				}
				return m_sqlInstances;
			}
		}

		public IWizardStep CreateFirstStep()
		{
			WizardFactory factory = WizardFactory.Instance;
			if (m_config.UpgradeOnlyMode)
			{
				// Started to upgrade the data service's database: that database, straight to the
				// upgrade choice.
				m_config.InstallNewSqlInstance = false;
				m_config.ExistingDataSourceName = m_config.BssDataSourceName;
				m_config.ExistingDatabaseName = m_config.BssDatabase ?? WizardConfiguration.DefaultDBName;
				m_config.SqlAuthenticationType = m_config.BssAuthentication;
				m_config.UserName = m_config.BssUsername;
				m_config.Password = m_config.BssPassword;
				if (EnumerateDatabases(false))
				{
					m_config.UpgradeRequired = DatabaseUpgradeRequired();
					return factory.CreateStep(EWizardSteps.Upgrade);
				}
			}
			return factory.CreateStep(EWizardSteps.Welcome);
		}

		/// <summary>Opens the SQL Server Express download page (appSettings "SqlExpressDownloadUrl").</summary>
		public void DownloadSQLExpress()
		{
			string url = ConfigurationManager.AppSettings["SqlExpressDownloadUrl"] ?? cnsDownloadUrl;
			m_logger.Info(string.Format(LogStrings.IDS_NAVIGATE_TO, url));
			try
			{
				Process.Start(url);
			}
			catch (Exception e)
			{
				m_logger.Error(string.Format(Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR_MESSAGE, e.Message));
			}
		}

		/// <summary>Runs the SQL Server Express installer for the new instance and waits for it.</summary>
		public bool InstallSqlExpress()
		{
			m_config.SqlInstallAttempted = true;
			m_config.SqlInstallSuccess = false;
			string args = "/QS /ACTION=Install /FEATURES=SQLEngine /IACCEPTSQLSERVERLICENSETERMS /INSTANCENAME=" + m_config.NewDataSourceInstanceName;
			m_logger.Info(string.Format(LogStrings.IDS_INSTALLING_LOCAL_INSTANCE, m_config.NewDataSourceName));
			m_logger.Info(string.Format(LogStrings.IDS_LAUNCHING, m_config.SqlInstallerPath, args));
			try
			{
				using (Process installer = Process.Start(new ProcessStartInfo(m_config.SqlInstallerPath, args) { UseShellExecute = false }))
				{
					installer.WaitForExit();
					m_config.SqlInstallSuccess = installer.ExitCode == 0;
				}
			}
			catch (Exception e)
			{
				m_logger.Error(string.Format(Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR_MESSAGE, e.Message));
			}
			m_logger.Info(m_config.SqlInstallSuccess ? LogStrings.IDS_SQL_EXPRESS_HAS_BEEN_INSTALLED : string.Format(LogStrings.IDS_SHOWING_SQL_INSTALLATION_FAILURE, m_config.SqlInstallerPath));
			return m_config.SqlInstallSuccess;
		}

		/// <summary>
		/// Lists the databases of the chosen server into config.Facets: which hold the product's
		/// schema (and its version), which are empty, and what the login may do.
		/// </summary>
		public bool EnumerateDatabases(bool bLocal)
		{
			m_config.Facets = null;
			m_config.DatabaseServerConnected = false;
			string server = m_config.FinalDataSourceName;
			m_logger.Info(string.Format(LogStrings.IDS_CONNECTING, server));
			try
			{
				using (DbConnection connection = Open(m_config.GetConnectionString(false)))
				{
					m_logger.Info(string.Format(LogStrings.IDS_TESTDB_CONNECTED, server));
					m_logger.Verbose(string.Format(LogStrings.IDS_SEARCHING_EXISTING_DATABASE, LogStrings.IDS_SYSTEM_DATABASE));
					List<DatabaseInfo> databases = new List<DatabaseInfo>();
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText =
							"SELECT s.SCHEMA_NAME, (SELECT COUNT(*) FROM information_schema.TABLES t WHERE t.TABLE_SCHEMA = s.SCHEMA_NAME), " +
							"(SELECT COUNT(*) FROM information_schema.ROUTINES r WHERE r.ROUTINE_SCHEMA = s.SCHEMA_NAME AND r.ROUTINE_NAME = @proc) " +
							"FROM information_schema.SCHEMATA s ORDER BY s.SCHEMA_NAME";
						AddParameter(command, "@proc", DbSchemaVersion.ProcedureName);
						using (DbDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								string name = reader.GetString(0);
								if (Array.IndexOf(SystemDatabases, name.ToLowerInvariant()) < 0)
									databases.Add(new DatabaseInfo { Name = name, IsEmpty = Convert.ToInt64(reader[1]) == 0, IsBtCompatible = Convert.ToInt64(reader[2]) > 0 });
							}
						}
					}
					HashSet<string> global = Privileges(connection, "SELECT PRIVILEGE_TYPE, '' FROM information_schema.USER_PRIVILEGES");
					HashSet<string> perDatabase = Privileges(connection, "SELECT PRIVILEGE_TYPE, TABLE_SCHEMA FROM information_schema.SCHEMA_PRIVILEGES");
					foreach (DatabaseInfo info in databases)
					{
						if (info.IsBtCompatible)
							info.Version = SqlServerHelper.GetDatabaseVersion(connection, info.Name);
						info.CanUpgrade = global.Contains("CREATE ROUTINE|") || perDatabase.Contains("CREATE ROUTINE|" + info.Name);
					}
					m_config.Facets = new DatabaseFacets(databases, global.Contains("CREATE|"));
					m_config.DatabaseServerConnected = true;
					m_config.DatabaseServerLoginError = false;
					m_logger.Info(string.Format(LogStrings.IDS_FOUND_DATABASES_IN_DATABASES, m_config.Facets.GetBtCompatibleDatabases().Count, LogStrings.IDS_SYSTEM_DATABASE, server, databases.Count));
				}
			}
			catch (Exception e)
			{
				m_config.DatabaseServerLoginError = true;
				m_logger.Error(string.Format(LogStrings.IDS_IS_NOT_CONNECTED, server, e.Message));
			}
			EnumerationNeeded = !m_config.DatabaseServerConnected;
			return m_config.DatabaseServerConnected;
		}

		/// <summary>
		/// True when the chosen database holds an older schema than this wizard installs; an upgrade
		/// within the same major version is backwards compatible.
		/// </summary>
		public bool DatabaseUpgradeRequired()
		{
			Version wizard = WizardConfiguration.WizardVersion;
			DatabaseInfo info = m_config.Facets == null ? null : m_config.Facets.FindDatabase(m_config.FinalDatabaseName, true);
			Version database = info == null ? null : info.Version;
			if (database == null)
				return false;
			UpgradeIsBackwardsCompatible = database.Major == wizard.Major;
			if (database >= wizard)
			{
				m_logger.Info(string.Format(LogStrings.IDS_DATABASE_VERSION_IS_NEWER, database, wizard));
				return false;
			}
			m_logger.Info(string.Format(LogStrings.IDS_WIZARD_VERSION_IS_NEWER, wizard, database));
			return true;
		}

		/// <summary>
		/// Sets up the chosen database: creates it if it is not there, puts the schema
		/// (Database\CreateDB.sql) into a new or empty one, or backs up and upgrades an old one; then
		/// reads its version and hands the connection to the data service.
		/// </summary>
		public bool PerformSetup()
		{
			ProgressReporter reporter = ProgressReporter.Instance;
			string db = m_config.FinalDatabaseName;
			bool bSuccess = false;
			reporter.IncreaseProgressBy(5, string.Format(LogStrings.IDS_SETTING_UP_SERVICE_DATABASE, db));
			m_logger.Verbose(string.Format(LogStrings.IDS_CONNECTION_STRING, SqlServerHelper.HidePassword(m_config.GetConnectionString(true))));
			DbCommand command;
			DbConnection connection = SqlServerHelper.PrepareConnection(m_config.GetConnectionString(false), false, out command);
			if (connection != null)
			{
				try
				{
					bool bExists = DatabaseExists(command, db);
					bool bSchema = !bExists || m_config.CreateNewDatabase || m_config.CreateSchemaOnly;
					bSuccess = true;
					if (!bExists)
					{
						reporter.IncreaseProgressBy(5, string.Format(LogStrings.IDS_DATABASE_DOES_NOT_EXIST, db));
						command.CommandText = "CREATE DATABASE [" + db.Replace("]", "]]") + "]";
						bSuccess = SqlServerHelper.ExecuteDBCommand(command, 0, 0);
					}
					if (bSuccess && bSchema)
					{
						bSuccess = RunScript(command, WizardConfiguration.CreateDBSqlFile, db);
						reporter.IncreaseProgressBy(0, bSuccess ? LogStrings.IDS_DATABASE_SCHEMA_CREATED : LogStrings.IDS_DATABASE_SCHEMA_NOT_CREATED);
					}
					else if (bSuccess && m_config.UpgradeRequired && m_config.DoUpgrade)
					{
						bSuccess = Upgrade(command, db);
					}
					if (bSuccess)
					{
						m_logger.Info(string.Format(LogStrings.IDS_VERIFYING_SPECIFIED_DATABASE, db));
						Version version = SqlServerHelper.GetDatabaseVersion(connection, db);
						bSuccess = version != null;
						reporter.IncreaseProgressBy(5, string.Format(LogStrings.IDS_SPECIFIED_DATABASE, db, bSuccess ? version.ToString() : LogStrings.IDS_SQL_DATABASE));
					}
				}
				catch (Exception e)
				{
					bSuccess = false;
					reporter.IncreaseProgressBy(1, string.Format(Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR_MESSAGE, e.Message));
				}
				finally
				{
					SqlServerHelper.CleanupConnection(connection, command, bSuccess);
				}
			}
			if (bSuccess)
				bSuccess = SubmitToService();
			m_config.SetupSuccess = bSuccess;
			m_config.SetupAttempted = true;
			reporter.IncreaseProgressBy(100, bSuccess ? LogStrings.IDS_DATABASE_SCRIPT_COMPLETED : Resources.IDS_WIZARD_SETUP_FAILURE);
			return bSuccess;
		}

		/// <summary>The first string of the list equal to s, or null when there is none.</summary>
		public static string FindString(List<string> list, string s, bool ignoreCase)
		{
			if (list == null || s == null)
				return null;
			return list.Find(item => string.Compare(item, s, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0);
		}

		/// <summary>
		/// Runs a script in blocks ended by GO lines, with $(dbname) and $(instanceName) put in. Blocks
		/// before the script's own USE run in the database.
		/// </summary>
		private bool RunScript(DbCommand command, string file, string db)
		{
			ProgressReporter reporter = ProgressReporter.Instance;
			if (!File.Exists(file))
			{
				reporter.IncreaseProgressBy(1, string.Format(Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR_MESSAGE, new FileNotFoundException(null, file).Message + " " + file));
				return false;
			}
			reporter.IncreaseProgressBy(5, string.Format(LogStrings.IDS_USING_DATABASE_SCRIPT_FROM, file));
			SQLScriptParser parser = new SQLScriptParser();
			SQLScriptBlock block = new SQLScriptBlock();
			block.Replacements["$(dbname)"] = db;
			block.Replacements["$(instanceName)"] = m_config.FinalDataSourceInstanceName;
			m_logger.Verbose(string.Format(LogStrings.IDS_SET_DBNAME, db));
			m_logger.Verbose(string.Format(LogStrings.IDS_SET_INSTANCE_NAME, m_config.FinalDataSourceInstanceName));
			bool bSelected = false;
			bool bSuccess = true;
			string[] lines = File.ReadAllLines(file);
			for (int i = 0; i < lines.Length && bSuccess; i++)
			{
				parser.ParseLine(lines[i], block);
				if (!block.Complete && i < lines.Length - 1)
					continue;
				if (block.Enabled)
				{
					if (!block.HasSelectDatabase && !bSelected)
					{
						command.Connection.ChangeDatabase(db);
						bSelected = true;
					}
					string message = block.GetMessage();
					reporter.IncreaseProgressBy(1, message);
					command.CommandText = block.ToString();
					bSuccess = SqlServerHelper.ExecuteDBCommand(command, block.StartLine, block.EndLine);
					bSelected |= block.HasSelectDatabase;
				}
				block.Reset();
			}
			return bSuccess;
		}

		/// <summary>Backs the database up when asked, then runs Database\UpgradeDB.sql on it.</summary>
		private bool Upgrade(DbCommand command, string db)
		{
			ProgressReporter reporter = ProgressReporter.Instance;
			if (m_config.DoBackup)
			{
				reporter.IncreaseProgressBy(5, Resources.IDS_BACKING_UP_DATABASE);
				string error = Backup(db);
				reporter.IncreaseProgressBy(5, error == null ? Resources.IDS_BACKUP_PASSED : string.Format(Resources.IDS_BACKUP_FAILED_REASON, error));
			}
			reporter.IncreaseProgressBy(5, Resources.IDS_WIZARD_UPGRADING);
			if (!File.Exists(WizardConfiguration.UpgradeDBSqlFile))
			{
				reporter.IncreaseProgressBy(1, string.Format(Resources.IDS_WIZARD_UPGRADE_MISSING, WizardConfiguration.UpgradeDBSqlFile));
				return false;
			}
			return RunScript(command, WizardConfiguration.UpgradeDBSqlFile, db);
		}

		/// <summary>
		/// SQL Server's BACKUP DATABASE has no stand-in: the stand-in's own dump tool writes the
		/// database to a file in the default log folder (made when missing, as when /Log= names
		/// another place). Returns null on success, else the reason.
		/// </summary>
		private string Backup(string db)
		{
			string file = Path.Combine(WizardConfiguration.DefaultLogPath, db + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".sql");
			ProcessStartInfo start = new ProcessStartInfo("mariadb-dump",
				string.Format("--no-defaults --host={0} --port={1} --user={2} --routines --result-file=\"{3}\" \"{4}\"",
					Env("MARIADB_HOST", "localhost"), Env("MARIADB_PORT", "3306"), Env("MARIADB_USER", "btsystem"), file, db))
			{ UseShellExecute = false, RedirectStandardError = true };
			start.EnvironmentVariables["MYSQL_PWD"] = Env("MARIADB_PASSWORD", "btsystem");
			try
			{
				Directory.CreateDirectory(WizardConfiguration.DefaultLogPath);
				using (Process dump = Process.Start(start))
				{
					string error = dump.StandardError.ReadToEnd();
					dump.WaitForExit();
					return dump.ExitCode == 0 ? null : error;
				}
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Reads the data service's settings (its database connection and maintenance) when the
		/// service runs; false when it cannot be reached.
		/// </summary>
		public bool ReadServiceSettings()
		{
			m_service = new ServiceClientHelper(m_config.BssHost);
			if (!m_service.Connect())
			{
				m_logger.Info(string.Format(LogStrings.IDS_SERVICE_CLIENT_IS_DISCONNECTED, LogStrings.IDS_DATASERVICE_NAME));
				return false;
			}
			m_logger.Info(LogStrings.IDS_SERVICE_IS_ACCESS);
			if (!string.IsNullOrEmpty(m_service.ConnectionStr))
				m_config.ParseBssConnectionString(m_service.ConnectionStr);
			m_config.BssSystemDbIsSetup = m_service.Settings != null && m_service.Settings.SystemDbIsSetup;
			m_config.BssMaintenance = m_service.Contract.Maintenance;
			return true;
		}

		/// <summary>
		/// Hands the new connection and the maintenance setting to the data service when it runs;
		/// without a running service the database is set up all the same.
		/// </summary>
		private bool SubmitToService()
		{
			if (m_service == null || m_service.Contract == null)
			{
				m_logger.Info(string.Format(LogStrings.IDS_SERVICE_CLIENT_IS_DISCONNECTED, LogStrings.IDS_DATASERVICE_NAME));
				return true;
			}
			ProgressReporter.Instance.IncreaseProgressBy(5, string.Format(LogStrings.IDS_SUBMITTING_TO_SERVICE, LogStrings.IDS_DATASERVICE_NAME));
			m_service.ConnectionStr = m_config.GetConnectionString(true);
			m_service.Settings.SystemDbIsSetup = true;
			m_service.Contract.Maintenance = m_config.GetActiveMaintenance();
			bool bSubmitted = m_service.SubmitServiceProperties();
			m_logger.Info(string.Format(bSubmitted ? LogStrings.IDS_SERVICE_IS_CONFIGURED : LogStrings.IDS_SERVICE_CLIENT_IS_DISCONNECTED, LogStrings.IDS_DATASERVICE_NAME));
			return bSubmitted;
		}

		private static string Env(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		private static bool DatabaseExists(DbCommand command, string db)
		{
			command.CommandText = "SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name";
			command.Parameters.Clear();
			AddParameter(command, "@name", db);
			bool bExists = Convert.ToInt64(command.ExecuteScalar()) > 0;
			command.Parameters.Clear();
			return bExists;
		}

		private static HashSet<string> Privileges(DbConnection connection, string sql)
		{
			HashSet<string> privileges = new HashSet<string>();
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
						privileges.Add(reader.GetString(0) + "|" + reader.GetString(1).Replace("\\_", "_"));
				}
			}
			return privileges;
		}

		private static void AddParameter(DbCommand command, string name, object value)
		{
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = value;
			command.Parameters.Add(parameter);
		}

		private static DbConnection Open(string connectionString)
		{
			DbConnection connection = EntityFactory.DbFactory.CreateConnection();
			connection.ConnectionString = connectionString;
			try
			{
				connection.Open();
			}
			catch
			{
				connection.Dispose();
				throw;
			}
			return connection;
		}
	}
}
