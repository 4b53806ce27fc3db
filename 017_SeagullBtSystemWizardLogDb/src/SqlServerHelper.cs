namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;
	using System.Text;
	using System.Data;
	using System.Data.Common;
	using System.Security;
	using System.Windows.Forms;
	using System.Management;

	using Seagull.BtSystem.UI;
	using Microsoft.Win32;

	using Seagull.BtSystem.BtStringResources;
	using Seagull.Framework.Utility;
	using Seagull.Framework.Logging;

	using Seagull.BtSystem.Wizard.LogDb.Common;
	using Seagull.BtSystem.DataAccess;

	/// <summary>
	/// SQL Server helper
	/// </summary>
	internal static class SqlServerHelper
	{
		/// <summary>
		/// A DbException with this ErrorCode that tells of a FOREIGN KEY conflict is swallowed in
		/// ExecuteDBCommand. Nothing is logged or reported for it.
		/// </summary>
		private static int E_FAIL = -2147467259;
		private const string cnsGetDbVersion01 = "[{0}].[dbo].[sp_GetDBVersion]";
		private const string cnsGetDbVersion02 = "[{0}].[dbo].[SpGetDBVersion]";
		/// <summary>
		/// This method verifies that the correct service packs are installed for SQL Server to operate.
		/// On W2K the requirement is S.P. 4
		/// On XPSP the requirement is S.P. 2
		/// On W2K3 the requirement is S.P. 1
		/// </summary>
		/// <returns>True if the operating system is compatible.
		/// False if the operating system is not configured correctly to run SQL Server or SQL Server Express</returns>
		public static bool IsOSCompatible()
		{
			// This overload discards the minimum-OS text.
			string osVersion;
			return IsOSCompatible(out osVersion);
		}
		/// <summary>
		/// minOS receives the minimum service-pack description when a check applies. Otherwise it
		/// receives the OS description.
		/// </summary>
		public static bool IsOSCompatible(out string minOS)
		{
			OperatingSystem os = Environment.OSVersion;
			bool bResult = false;
			minOS = string.Empty;
			string strW2KSP4 = BtStrings.IDS_W2KSP4;
			string strWINXPSP2 = BtStrings.IDS_WINXPSP2;
			string strW2K3SP1 = BtStrings.IDS_W2K3SP1;

			// Greater than version 5.x of the operating system.
			// We don't want SP4; SP2; or SP1, this is just informational.
			if (os.Version.Major > 5)
			{
				// A major version above 5 passes without any service-pack check.
				minOS = os.ToString();
				return true;
			}
				
			// We don't run on 95, 98, or ME
			if (os.Version.Major < 5)
			{
				minOS = strW2KSP4;
				return bResult;
			}
				
			// Minor versions 0, 1 and 2 each have a service-pack requirement. Any other 5.x minor
			// version passes.
			switch(os.Version.Minor)
			{
				case 0:		// SERVICE PACK 4			W2K
					minOS = strW2KSP4;
					break;
				case 1:		// SERVICE PACK 2			XP
					minOS = strWINXPSP2;
					break;
				case 2:		// SERVICE PACK 1			Server 2003
					minOS = strW2K3SP1;
					break;
				default:
					minOS = os.ToString();
					return true;
			}

			// make sure the service pack is installed
			string sp = os.ServicePack;
			// A null service pack string fails the check.
			if(sp == null)
				return bResult;
			// "Service Pack 4" is 14 characters long. A longer string, such as "Service Pack 10",
			// is accepted without comparison.
			if( sp.Length > 14 )
				return true;

			switch(os.Version.Minor)
			{
				case 0:		// SERVICE PACK 4			W2K
					// This is a string comparison. For example, "Service Pack 3" sorts before
					// "Service Pack 4" and fails, and an empty string also fails.
					bResult = (string.Compare( sp, "Service Pack 4" ) >= 0 );
					break;
				case 1:		// SERVICE PACK 2			XP
					bResult = (string.Compare( sp, "Service Pack 2" ) >= 0 );
					break;
				case 2:		// SERVICE PACK 1			Server 2003
					bResult = (string.Compare( sp, "Service Pack 1" ) >= 0 );
					break;
				default:
					bResult = true;
					break;
			}

			return bResult;
		}

		/// <summary>
		/// Is SQL Server a full licensce or in Express form
		/// </summary>
		/// <param name="instancename">Instance name to test</param>
		/// <param name="sqlMajorVersion">SQL server version object</param>
		/// <returns>True if the instance is an express edition.
		/// False if the instance is the full SQL Server</returns>
		public static bool IsExpressInstalled(string instancename, int sqlMajorVersion)
		{
			bool bResult = false;
			string svrName;
			int index;

			string ns = "root\\Microsoft\\SqlServer\\ComputerManagement";
			// From SQL Server 2008 on, the WMI namespace carries the major version as a suffix.
			// For example, version 10 gives "...ComputerManagement10".
			if (sqlMajorVersion < WizardConfiguration.SQLServer2008Version)
				ns = "root\\Microsoft\\SqlServer\\ComputerManagement";
			else
				ns = string.Format("root\\Microsoft\\SqlServer\\ComputerManagement{0}", sqlMajorVersion);

			try
			{
				// The query returns only the SKUNAME property rows for services of type 1.
				string cmdText = string.Format("SELECT * FROM {0} WHERE SQLServiceType = 1 AND PropertyName = 'SKUNAME'", "SqlServiceAdvancedProperty");
				using (ManagementObjectSearcher query = new ManagementObjectSearcher(ns, cmdText))
				{
					if (query.Get().Count == 0)		// No results
						return false;
					// Should only be one enumation, but statnadardize on the managment object
					foreach (ManagementObject mgtObj in query.Get())
					{
						// get the instance name from the start service account.
						// For Microsoft SQL SERVER 2008 the display name has changed when
						// the default instance is installed. Instead of "SQL Server (<instance>)"
						// the display name will show "SQL Server" for the default instance report.
						// The correct values are in the service; just make sure the instance contains the correct value.
						svrName = mgtObj["ServiceName"].ToString().ToLowerInvariant();
						// A named instance service such as "mssql$sqlexpress" is reduced to
						// "sqlexpress". A name without '$' is compared as a whole.
						index = svrName.IndexOf('$');
						if (index > -1)
							svrName = svrName.Substring(index + 1);
						// If more than one row matches the instance, the last one decides the
						// result.
						if (StringUtility.EqualInvariantCultureIgnoreCase(svrName, instancename))
						{
							string s = mgtObj["PropertyName"].ToString();
							switch(s)
							{
								case "SKUNAME":
									// Microsoft SQL Server 2005, 2008, and 2012  Express Edition
									bResult = mgtObj["PropertyStrValue"].ToString().Contains("Express Edition");
									break;
							}
						}
					}
				}
			}
			catch (SecurityException e)
			{
				// WMI failures are logged, and the method then returns false, the same as a full
				// edition.
				Logger.Instance.Error(SeagullMessage.MsgNum.WMISecExcetion, e.Message);
			}
			catch (ManagementException e)
			{
				Logger.Instance.Error(SeagullMessage.MsgNum.WMIMgtException,e.Message);
			}	

			return bResult;
		}

		/// <summary>
		/// Get the path where the database is on disk - using the instance name
		/// Does this for the local machine
		/// </summary>
		/// <param name="instancename">Instance of sql server to use</param>
		/// <returns>String that shows where the database is on disk</returns>
		public static string GetLocalInstanceDataPath(string instancename)
		{
			string StrResult;
			string[] aNames;

			// EXPRESS: [HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL$ATOMDB\Setup]"SQLPath"="C:\\Program Files\\Microsoft SQL Server\\MSSQL$ATOMDB"
			// FULL:	[HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL.1\Setup]"SQLPath"="C:\\Program Files\\Microsoft SQL Server\\MSSQL"

			StrResult = string.Empty;

			// Make sure that keys that are opened are also closed
			RegistryKey msSQLRoot = null;
			RegistryKey instanceKey = null;
			RegistryKey instanceSetup = null;
			try
			{
				// The key is opened read-only.
				msSQLRoot = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Microsoft SQL Server\\", false);
				// This is caught by the outer catch, so a missing SQL Server registry root yields
				// an empty string rather than an exception.
				if (null == msSQLRoot)
					throw new ArgumentException( BtStrings.IDS_NOSQLSERVERREGISTRY );

				aNames = msSQLRoot.GetSubKeyNames();
				if( aNames.Length == 0 )
					return StrResult;

				// Loop through the instance names of SQL Server
				foreach( string name in aNames )
				{
					// The default value of each "MSSQL." key holds its instance name. That name is
					// compared case-insensitively with instancename.
					if (name.StartsWith("MSSQL."))		// Only look for instances that start with MSSQL; not all instance names mean SQL server.
					{
						try
						{
							instanceKey = msSQLRoot.OpenSubKey(name.ToString(), false);
							instanceSetup = msSQLRoot.OpenSubKey(name.ToString() + "\\Setup\\",false);

							if(StringUtility.EqualInvariantCultureIgnoreCase((string)instanceKey.GetValue(string.Empty), instancename))
							{
								// If the Setup key has no SQLDataRoot value, the cast gives null
								// rather than an empty string.
								StrResult = (string)instanceSetup.GetValue("SQLDataRoot");
								break;
							}
						}
						catch
					    {
						}
						instanceSetup.Close();
						instanceKey.Close();
					}
				}
				instanceSetup = null;
				instanceKey = null;
				msSQLRoot.Close();
				msSQLRoot = null;
			}
			catch
			{
			}

			if( instanceSetup != null )
				instanceSetup.Close();
			if( instanceKey != null )
				instanceKey.Close();
			if (msSQLRoot != null)
				msSQLRoot.Close();

			// The result is empty when no instance matches or when any registry access fails.
			return StrResult;
		}

		/// <summary>
		/// Create a connection to sql as well as a command object.
		/// </summary>
		/// <param name="sConnection">The connection string to use for the connection.</param>
		/// <param name="bTransactional">Use a transaction within the DBCommand.</param>
		/// <param name="command">The command object to build (and return.</param>
		/// <returns>The open connection object to SQL server.  If null the connection failed.</returns>
		public static DbConnection PrepareConnection( string sConnection, bool bTransactional, out DbCommand command )
		{
			ProgressReporter reporter = ProgressReporter.Instance;
			DbProviderFactory factory = null;
			DbConnection Conn = null;
			bool bSuccess = false;
			command = null;

			// A null or empty connection string returns null with a null command, and nothing is
			// logged or reported.
			if (string.IsNullOrEmpty(sConnection))
				return Conn;

			try
			{
				// build up the connection to sql via the db factory
				factory = EntityFactory.DbFactory;
				Conn = factory.CreateConnection();
				Conn.ConnectionString = sConnection;

				// build the command object
				command = Conn.CreateCommand();
				command.CommandType = CommandType.Text;

				// open the database connection with the loaded connection string
				Conn.Open();
				// SqlClient requires the command's Transaction to be set once its connection has
				// an open transaction.
				if (bTransactional)
					command.Transaction = Conn.BeginTransaction();
				else
					command.Transaction = null;
				bSuccess = true;
			}
			catch (Exception e_)
			{
				string errorMessage = string.Format(BtStrings.IDS_ERROR_MESSAGE, e_.Message);
				Logger.Instance.Error(errorMessage);
				// Each failure advances the progress display by one step and shows the error text.
				reporter.IncreaseProgressBy(1, errorMessage);
			}
			finally
			{
				if (!bSuccess)
				{
					// On failure, cleanup rolls back any transaction and disposes the command and
					// connection.
					CleanupConnection(Conn, command, false);
					Conn = null;
				}
			}

			return Conn;
		}

		/// <summary>
		/// Cleanup the connection as well as the already existing command
		/// object.
		/// </summary>
		/// <param name="connection">The sql connection object also
		/// bound to the command object.</param>
		/// <param name="command">The command object that is bound
		/// to the sql connection.</param>
		/// <param name="bCommit">True to commit the transaction,
		/// false to rollback the operation.</param>
		/// <returns>True if the operation succeeds, false if the codition fails.</returns>
		public static bool CleanupConnection(DbConnection connection, DbCommand command, bool bCommit)
		{
			// if the connection is null close the database
			if (connection == null)
				return false;

			// A null connection returns false before anything is touched.
			ProgressReporter reporter = ProgressReporter.Instance;

			try
			{
				// commit the baby or rollback
				if (command != null && command.Transaction != null)
					if (bCommit)
						command.Transaction.Commit();
					else
						command.Transaction.Rollback();

				// always close the connection
				connection.Close();
			}
			catch (Exception e_)
			{
				string errorMessage = string.Format(BtStrings.IDS_ERROR_MESSAGE, e_.Message);
				Logger.Instance.Error(errorMessage);
				reporter.IncreaseProgressBy(1, errorMessage);
			}
			finally
			{
				// Disposal runs even if commit, rollback or close threw, so neither object can be
				// used after this call.
				if (command != null)
				{
					if (command.Transaction != null)
						command.Transaction.Dispose();
					command.Dispose();
				}
				connection.Dispose();
			}

			return true;
		}

		/// <summary>
		/// Representative of the DBConnection and the Command objects.
		/// Execute a block of sql code that is terminated by the keyword "GO"
		/// </summary>
		/// <param name="command">The database command object that is connected to the database</param>
		/// <param name="iBlockStart">The line in the source SQL file that the block begins with</param>
		/// <param name="iBlockEnd">The line in the source SQL file that the block ends with</param>
		/// <returns>True if the operation succeeds, false if the codition fails.</returns>
		public static bool ExecuteDBCommand(DbCommand command, int iBlockStart, int iBlockEnd)
		{
			bool bResults = false;
			ProgressReporter progress = ProgressReporter.Instance;
			string errorMessage = string.Empty;

			try
			{
				// In silent mode the script text is not written to the log.
				if (!progress.SilentMode)
				{
					Logger.Instance.Info(string.Format(BtStrings.IDS_EXECUTESQLSCRIPT + BtStrings.IDS_LINEBLOCK, iBlockStart, iBlockEnd) + "\r\n" + command.CommandText);
				}
				// execute the database command
				command.ExecuteNonQuery();

				// This is set only when ExecuteNonQuery completes. Every caught error leaves the
				// result false.
				bResults = true;
			}
			catch (ArgumentException  e_)
			{
				errorMessage = BtStrings.IDS_DBCMDERR;
				Logger.Instance.Error(errorMessage, e_.Message);
				progress.IncreaseProgressBy(1, errorMessage);
			}
			catch (DbException e_)
			{
				// Ignore the error "The DROP statement conflicted with the FOREIGN KEY constraint"
				if (e_.ErrorCode != E_FAIL || e_.Message.IndexOf("FOREIGN KEY", StringComparison.OrdinalIgnoreCase) < 0)
				{
					// Other provider errors are logged with the block's line range and also
					// advance the progress display by one step.
					errorMessage = string.Format(BtStrings.IDS_DBCMDERR + " " + BtStrings.IDS_LINEBLOCK, iBlockStart, iBlockEnd);
					Logger.Instance.Error(errorMessage, e_.Message);
					progress.IncreaseProgressBy(1, errorMessage + e_.Message);
				}
			}
			catch (InvalidOperationException e_)
			{
				errorMessage =  BtStrings.IDS_DBCMDERR + " " + e_.Message;
				Logger.Instance.Error(BtStrings.IDS_DBCMDERR, e_.Message);
				progress.IncreaseProgressBy(1, errorMessage);
			}

			return bResults;
		}
		
		/// <summary>
		/// The version the database's version procedure answers (the current name first, then the
		/// older one); null when it has neither or the answer is not a version.
		/// </summary>
		public static Version GetDatabaseVersion(DbConnection connection, string sDatabase)
		{
			foreach (string procedure in new string[] { cnsGetDbVersion02, cnsGetDbVersion01 })
			{
				try
				{
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandType = CommandType.StoredProcedure;
						command.CommandText = string.Format(procedure, sDatabase);
						Version version;
						object value = command.ExecuteScalar();
						if (value != null && Version.TryParse(value.ToString(), out version))
							return version;
					}
				}
				catch (DbException)
				{
				}
			}
			return null;
		}

		/// <summary>
		/// Method that cleans a database connection string so it doesnt show
		/// any of the secure information in a common string.
		/// </summary>
		/// <param name="conn">The database connection builder to clear the password on.</param>
		/// <returns>A connection string that does not contain any secure information.</returns>
		internal static string HidePassword(DbConnectionStringBuilder conn)
		{
			return HidePassword(conn.ConnectionString);
		}

		/// <summary>
		/// Method that cleans a database connection string so it doesnt show
		/// any of the secure information in a common string.
		/// </summary>
		/// <param name="sConnection">The database connection string to clear the password on.</param>
		/// <returns>A connection string that does not contain any secure information.</returns>
		internal static string HidePassword(string sConnection)
		{
			StringBuilder strBuilder = new StringBuilder(sConnection);
			// Only the first case-insensitive match of the password key is masked.
			int iFound = sConnection.IndexOf(WizardConfiguration.PASSWORD, StringComparison.OrdinalIgnoreCase);

			// -1 means that it wasn't found.
			if (iFound == -1)
				return sConnection;
			// move the position counter past the password filed name.
			iFound += WizardConfiguration.PASSWORD.Length;

			// move past any filler characters.
			while (iFound < strBuilder.Length && Char.IsWhiteSpace(strBuilder[iFound]))
				iFound++;

			// move past the equal sign itself.
			iFound++;

			// replace all the characters up to the next separator with an asterisk
			while (iFound < strBuilder.Length && 
				  strBuilder[iFound] != ';')
			{
				strBuilder[iFound] = '*';
				iFound++;
			}

			// For example, if the key name is followed by " = abc;", then " =****;" is returned.
			// The space after '=' and the value are masked up to the next ';'.
			return strBuilder.ToString();
		}
	}
}
