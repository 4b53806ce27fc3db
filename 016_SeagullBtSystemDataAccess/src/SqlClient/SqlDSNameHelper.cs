using System;
using System.IO;
using System.Security;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// Provides a managed code equivalent of the unmanaged, native C code CSQLPathInfo class.
    /// </summary>
    public class SqlDSNameHelper
    {
        /// <summary>Gets the default server name.</summary>
        public static string DefaultServerName { get { return m_sDefaultServer; } }

        /// <summary>Gets the default instance name</summary>
        public static string DefaultInstanceName { get { return m_sDefaultInstance; } }

        /// <summary>Default constructor that initializes the helper object for the local SQL Server</summary>
        public SqlDSNameHelper()
        {
        }

        /// <summary>Takes the full SQL Server Instance name as will be found in BarTender.ini. Also accepts the local, generic SQLSERVER.</summary>
        public SqlDSNameHelper(string sSqlInstance)
        {
            // A null or empty name leaves both server and instance empty.
            ParseFullInstanceName(sSqlInstance);
        }

        /// <summary>This constructor takes the full SQL Server name and instance name as separate arguments, providing flexibility for both named instance and plain default instance names</summary>
        public SqlDSNameHelper(string sSqlServer, string sSqlInstance)
        {
            // Both setters trim the value, and the instance setter maps MSSQLServer to empty.
            ServerName = sSqlServer;
            InstanceName = sSqlInstance;
        }

        /// <summary>
        /// Returns true if it the instance name is syntaxically valid and not reserved.
        /// </summary>
        public static bool ValidInstanceName(string sInstance)
        {
            if (string.IsNullOrEmpty(sInstance))
            {
                return false;
            }
            // One letter followed by up to 15 letters, digits or underscores, so 1 to 16
            // characters. "SQL1" passes and "1SQL" fails.
            if (!m_rgxValidInstance.IsMatch(sInstance))
            {
                // Instance is syntaxically invalid.
                return false;
            }
            // The pattern is unanchored and ignores case, so any name containing Default or
            // MSSQLServer fails, e.g. "MyDefault".
            if (m_rgxInvalidInstance.IsMatch(sInstance))
            {
                // Instance is one of the invalid names.
                return false;
            }
            return true;
        }

        /// <summary>Returns true if this is the local SQL Server</summary>
        public static bool IsLocalSQLServer(string sServerName)
        {
            if (string.IsNullOrEmpty(sServerName))
            {
                return false;
            }
            // localhost and (local) count as local in any letter case.
            if (string.Compare(sServerName, LOCALHOST, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return true;
            }
            if (string.Compare(sServerName, LOCALSQLSERVER, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return true;
            }
            // Otherwise the name must match this machine's NetBIOS name.
            return Seagull.BtSystem.Support.Utils.CompareNetBiosName(sServerName, m_sDefaultServer);
        }

        /// <summary>Displayed SQL server name</summary>
        public string ServerName
        {
            get
            {
                // A local alias such as "localhost" or "(local)" is shown as the machine name.
                if (!IsLocalSQLServer(m_sServer)) return m_sServer;
                return m_sDefaultServer;
            }
            set
            {
                // The comparison uses the raw value, so " SRV " differs from "SRV" and is stored
                // trimmed.
                if (m_sServer != value)
                {
                    SafeAssign(value, out m_sServer);
                }
            }
        }

        /// <summary>Returns (local) if this is the local SQL Server, otherwise the SQL Server name.</summary>
        public string GenericLocalServerName
        {
            get
            {
                // Any local alias or the machine name becomes (local).
                if (IsLocalSQLServer(m_sServer)) return LOCALSQLSERVER;
                return m_sServer;
            }
        }

        /// <summary>Returns true if it this is the local SQL Server</summary>
        public bool IsLocal { get { return IsLocalSQLServer(m_sServer); } }

        /// <summary>Displayed SQL Server instance name. MSSQLServer is treated as the default instance and stored as empty.</summary>
        public string InstanceName
        {
            get
            {
                return m_sInstance;
            }
            set
            {
                if (m_sInstance != value)
                {
                    SafeAssign(value, out m_sInstance);
                    // Compared after trimming and ignoring case, so "mssqlserver" also becomes the
                    // empty default instance.
                    if (string.Compare(m_sInstance, MS_SQL_SERVER, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // Assume we mean a "default" instance name.
                        m_sInstance = string.Empty;
                    }
                }
            }
        }

        /// <summary>The SQL Server name and instance name as they exactly appear in the BarTender.ini file.</summary>
        public string FullName { get { return JoinNamePieces(ServerName, m_sInstance); } set { ParseFullInstanceName(value); } }

        /// <summary>Returns the full name, using "(local)" as the server name if it is a local SQL Server instance of any kind.</summary>
        public string FullGenericLocalName
        {
            get
            {
                string sFullName = JoinNamePieces(GenericLocalServerName, InstanceName);
                return sFullName;
            }
        }

        private void ParseFullInstanceName(string sSqlInstance)
        {
            // Trimming first removes outer separators, so "\SRV\" parses as a plain server name.
            string sSqlInstanceName = string.Empty;
            SafeAssign(sSqlInstance, out sSqlInstanceName);
            if (string.IsNullOrEmpty(sSqlInstanceName))
            {
                m_sServer = string.Empty;
                m_sInstance = string.Empty;
                return;
            }
            if (sSqlInstanceName.IndexOf('\\') >= 0)
            {
                // The value was trimmed, so a separator found here is inside it and at least two
                // parts exist. "SRV\INST\X" gives server SRV and instance INST. Later parts are
                // ignored.
                string[] sParts = sSqlInstanceName.Split('\\');
                ServerName = sParts[0];
                InstanceName = sParts[1];
                return;
            }
            ServerName = sSqlInstanceName;
            // With no separator, the instance is the default one and is stored as empty.
            m_sInstance = string.Empty;
        }

        private void SafeAssign(string sInput, out string sOutput)
        {
            if (string.IsNullOrEmpty(sInput))
            {
                sOutput = string.Empty;
            }
            else
            {
                // Only leading and trailing separators and whitespace are removed. Inner ones are
                // kept for parsing.
                sOutput = sInput.Trim(new char[] { '\\', ' ', '\t', '\r', '\n' });
            }
        }

        private string JoinNamePieces(string server, string instance)
        {
            // An empty instance means the default instance, so only the server name is written.
            if (string.IsNullOrEmpty(instance))
            {
                return server;
            }
            return (server + '\\' + instance);
        }

        internal static readonly string LOCALHOST = "localhost";
        internal static readonly string LOCALSQLSERVER = "(local)";
        internal static readonly string MS_SQL_SERVER = "MSSQLServer";
        private static readonly System.Text.RegularExpressions.Regex m_rgxValidInstance =
            new System.Text.RegularExpressions.Regex(@"^[a-zA-Z][\w]{0,15}$");
        private static readonly System.Text.RegularExpressions.Regex m_rgxInvalidInstance =
            new System.Text.RegularExpressions.Regex(string.Format( "({0}|{1})", "Default", MS_SQL_SERVER ), System.Text.RegularExpressions.RegexOptions.IgnoreCase );
        /// <summary>
        /// Read once per process, so a machine rename is not seen until restart.
        /// </summary>
        private static readonly string m_sDefaultServer = Environment.MachineName;
        private static readonly string m_sDefaultInstance = Seagull.BtSystem.BtStringResources.BtStrings.IDS_BARTENDER;

        /// <summary>
        /// A helper built without arguments points at this machine and the default instance name
        /// from the string resources.
        /// </summary>
        private string m_sServer = m_sDefaultServer;
        private string m_sInstance = m_sDefaultInstance;
    }
}
