using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Wizard.LogDb.Common;

[assembly: AssemblyVersion("15.1.0.0")]
[assembly: AssemblyTitle("System Database Setup Wizard")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.BtSystem.Wizard.LogDb.Tests")]

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// The wizard program. Switches (value after '='):
	/// /Language=culture, /ParentHWND=window, /Upgrade (upgrade the data service's database),
	/// /EnableMaintenance=true|false, /Silent (no window: set up the database named on the command
	/// line), /Type=InstallSQLExpress, /Server=, /Database=, /Authentication=Windows|SQL,
	/// /Username=, /Password=, /Log=file. Exit code 0 when the database was set up (or the wizard
	/// ended with OK), 1 otherwise, 2 for a bad command line in silent mode.
	/// </summary>
	public static class LogDBWizard
	{
		[STAThread]
		public static int Main(string[] args)
		{
			WizardConfiguration config = WizardConfiguration.Instance;
			config.Initialize();
			string logFile = ParseCommandLine(args, config);
			StartLog(logFile, args);
			if (config.UICulture != null)
				Thread.CurrentThread.CurrentUICulture = config.UICulture;
			config.LoadSQLServerMRUs();
			WizardEngine.Instance.ReadServiceSettings();

			if (config.SilentMode)
			{
				if (config.InitializationErrorMsg != null)
				{
					Logger.Instance.Error(SeagullMessage.GetDescription(config.InitializationErrorMsg.Value, config.InitializationErrors));
					return 2;
				}
				return RunSilent() ? 0 : 1;
			}

			Application.EnableVisualStyles();
			using (FrmSDSetupWizard form = new FrmSDSetupWizard())
			{
				Application.Run(form);
				return (config.SetupSuccess || form.DialogResult == DialogResult.OK) ? 0 : 1;
			}
		}

		/// <summary>
		/// Walks the steps without pages, from the first to the setup, on the choices of the
		/// command line.
		/// </summary>
		internal static bool RunSilent()
		{
			WizardConfiguration config = WizardConfiguration.Instance;
			WizardEngine engine = WizardEngine.Instance;
			config.DoUpgrade = true;
			engine.EnumerationNeeded = true;
			WizardFactory.Instance.ClearCache();
			WizardPaginator paginator = new WizardPaginator(engine.CreateFirstStep());
			if (paginator.Begin())
			{
				while (paginator.Next())
				{
				}
			}
			Logger.Instance.Info(UiHelper.ReplaceIDSString(config.SetupSuccess ? Resources.IDS_WIZARD_SETUP_SUCCESS : Resources.IDS_WIZARD_SETUP_FAILURE));
			return config.SetupSuccess;
		}

		/// <summary>Sets the configuration from the switches; returns the /Log file, or null.</summary>
		internal static string ParseCommandLine(string[] args, WizardConfiguration config)
		{
			string logFile = null;
			bool bInstall = false;
			foreach (string arg in args)
			{
				int equal = arg.IndexOf('=');
				string name = (equal < 0 ? arg : arg.Substring(0, equal)).TrimStart('/', '-').ToLowerInvariant();
				string value = equal < 0 ? string.Empty : arg.Substring(equal + 1).Trim('"');
				int hwnd;
				bool bOn;
				switch (name)
				{
					case "language": config.UICulture = CultureInfo.GetCultureInfo(value); continue;
					case "parenthwnd":
						if (!int.TryParse(value, out hwnd)) break;
						Logger.ParentWindow = new Win32Handle(new IntPtr(hwnd));
						continue;
					case "upgrade": config.UpgradeOnlyMode = true; continue;
					case "enablemaintenance":
						if (!bool.TryParse(value, out bOn)) break;
						config.MaintenanceSettings.Enable = bOn;
						continue;
					case "silent": config.SilentMode = true; continue;
					case "type": bInstall = value.Equals(WizardConfiguration.INSTALL_SQL_EXPRESS, StringComparison.OrdinalIgnoreCase); continue;
					case "server": config.ExistingDataSourceName = value; continue;
					case "database": config.ExistingDatabaseName = config.NewDatabaseName = config.SchemaDatabaseName = value; continue;
					case "authentication":
						config.SqlAuthenticationType = value.Equals(WizardConfiguration.SQL_AUTHENTICATION, StringComparison.OrdinalIgnoreCase)
							? ESqlAuthenticationType.SqlServer : ESqlAuthenticationType.Windows;
						continue;
					case "username": config.UserName = value; continue;
					case "password": config.Password = value; continue;
					case "log": logFile = value; continue;
				}
				config.InitializationErrorMsg = SeagullMessage.MsgNum.IDS_WIZARD_INVALID_SWITCH;
				config.InitializationErrors = new string[] { arg };
			}
			// The interactive wizard offers a new instance first; silent mode installs one only
			// when asked.
			if (config.SilentMode)
				config.InstallNewSqlInstance = bInstall;
			return logFile;
		}

		/// <summary>Writes the log to the file (default: SystemDatabaseWizard.log in the log folder), headed by the run's facts.</summary>
		private static void StartLog(string logFile, string[] args)
		{
			Logger logger = Logger.Instance;
			string file = string.IsNullOrEmpty(logFile) ? WizardConfiguration.DefaultLogPath + "SystemDatabaseWizard.log" : Path.GetFullPath(logFile);
			try
			{
				logger.OnWriteEntry += logger.GetLogFileDelegator(file);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				// The log folder cannot be made (no rights): the wizard runs without its log.
				return;
			}
			logger.Info(string.Format(LogStrings.IDS_WIZARD_LOG_HEADINGS, LogStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME, WizardConfiguration.WizardVersion,
				DateTime.Now, WizardConfiguration.WindowsUser, Environment.MachineName, Environment.OSVersion,
				CultureInfo.InstalledUICulture.Name, CultureInfo.InstalledUICulture.EnglishName,
				CultureInfo.CurrentUICulture.Name, CultureInfo.CurrentUICulture.EnglishName,
				Environment.CurrentDirectory, string.Join(" ", args), BtStringResources.BtStrings.IDS_UNKNOWN));
		}
	}
}
