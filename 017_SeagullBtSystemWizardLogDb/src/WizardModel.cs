namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using Seagull.BtSystem.BtStringResources;

	/// <summary>How the wizard logs in to SQL Server; the order is that of the login combo box.</summary>
	public enum ESqlAuthenticationType { Windows = 0, SqlServer = 1 }

	/// <summary>What the user may do on the server he connected to.</summary>
	public enum UserOptions
	{
		/// <summary>No database of the product, but the right to create one.</summary>
		CreateDatabase,
		/// <summary>Databases of the product, and the right to create one.</summary>
		UseOrCreateDatabase,
		/// <summary>Databases of the product, but no right to create a new one: only those can be used.</summary>
		NoBtDatabaseAndCreateDatabaseRights,
		/// <summary>Neither a database of the product nor the right to create one.</summary>
		NoRights
	}

	/// <summary>A server with the login used for it, as the server page and its MRU list keep it.</summary>
	public class ServerSelectionInfo : IComparable<ServerSelectionInfo>
	{
		public ServerSelectionInfo() { Name = User = Password = WindowsUser = string.Empty; }
		public ServerSelectionInfo(ServerSelectionInfo other) { CopyFrom(other); }

		public string Name { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
		public string WindowsUser { get; set; }
		public ESqlAuthenticationType Authentication { get; set; }

		public void CopyFrom(ServerSelectionInfo other)
		{
			Name = other.Name; User = other.User; Password = other.Password; WindowsUser = other.WindowsUser; Authentication = other.Authentication;
		}

		/// <summary>"name|authentication|user": the MRU form, without the password.</summary>
		public override string ToString()
		{
			return string.Join("|", Name, Authentication, User);
		}

		public bool FromString(string s)
		{
			string[] parts = (s ?? string.Empty).Split('|');
			ESqlAuthenticationType authentication;
			if (parts.Length != 3 || parts[0].Length == 0 || !Enum.TryParse(parts[1], out authentication))
				return false;
			Name = parts[0]; Authentication = authentication; User = parts[2];
			return true;
		}

		public int CompareTo(ServerSelectionInfo other) { return string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase); }
		public override bool Equals(object obj) { ServerSelectionInfo o = obj as ServerSelectionInfo; return o != null && CompareTo(o) == 0; }
		public override int GetHashCode() { return (Name ?? string.Empty).ToUpperInvariant().GetHashCode(); }
	}

	/// <summary>A database of the server: whether it holds the product's schema (and which version), or nothing.</summary>
	internal class DatabaseInfo
	{
		public string Name;
		public bool IsEmpty;
		public bool IsBtCompatible;
		public Version Version;
		public bool CanUpgrade;
	}

	/// <summary>The databases of a server and the rights of the user there, as EnumerateDatabases found them.</summary>
	internal class DatabaseFacets
	{
		private readonly List<DatabaseInfo> m_databases = new List<DatabaseInfo>();

		public DatabaseFacets(IEnumerable<DatabaseInfo> databases, bool userCanCreate)
		{
			m_databases.AddRange(databases);
			UserCanCreate = userCanCreate;
		}

		public int Count { get { return m_databases.Count; } }
		public int EmptyDatabaseCount { get { return m_databases.Count(d => d.IsEmpty); } }
		public bool UserCanCreate { get; private set; }

		public UserOptions Options
		{
			get
			{
				bool bt = m_databases.Any(d => d.IsBtCompatible);
				if (bt)
					return UserCanCreate ? UserOptions.UseOrCreateDatabase : UserOptions.NoBtDatabaseAndCreateDatabaseRights;
				return UserCanCreate ? UserOptions.CreateDatabase : UserOptions.NoRights;
			}
		}

		public DatabaseInfo FindDatabase(string name, bool ignoreCase)
		{
			return m_databases.Find(d => string.Compare(d.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0);
		}

		public bool CanUpgrade(string name, bool ignoreCase)
		{
			DatabaseInfo info = FindDatabase(name, ignoreCase);
			return info != null && info.CanUpgrade;
		}

		public List<string> GetBtCompatibleDatabases() { return m_databases.Where(d => d.IsBtCompatible).Select(d => d.Name).ToList(); }
		public List<string> GetEmptyDatabases() { return m_databases.Where(d => d.IsEmpty).Select(d => d.Name).ToList(); }
	}

	/// <summary>
	/// Reports the setup's progress: to the worker that runs it (whose page shows it) and to the log.
	/// </summary>
	internal class ProgressReporter
	{
		private static readonly ProgressReporter m_instance = new ProgressReporter();
		private BackgroundWorker m_worker;
		private int m_progress;

		public static ProgressReporter Instance { get { return m_instance; } }

		public bool SilentMode { get { return WizardConfiguration.Instance.SilentMode; } }

		public void SetBackgroundWorker(BackgroundWorker worker)
		{
			m_worker = worker;
			m_progress = 0;
		}

		/// <summary>Moves the progress on by nProgress percent (at most to 100) and shows the message.</summary>
		public void IncreaseProgressBy(int nProgress, string message)
		{
			m_progress = Math.Min(100, m_progress + nProgress);
			if (!string.IsNullOrEmpty(message))
				Logger.Instance.Info(message);
			if (m_worker != null && m_worker.IsBusy && m_worker.WorkerReportsProgress)
				m_worker.ReportProgress(m_progress, message);
		}
	}

	/// <summary>Shows the logged messages in message boxes while it is enabled.</summary>
	internal class MsgboxLogger
	{
		private readonly Logger.MessageWriteHandler m_writer = Logger.Instance.GetMessageBoxDelegator();
		private bool m_bEnabled;

		public MsgboxLogger() { Enabled = true; }

		public bool Enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (value == m_bEnabled)
					return;
				m_bEnabled = value;
				if (value)
					Logger.Instance.OnWriteEntry += m_writer;
				else
					Logger.Instance.OnWriteEntry -= m_writer;
			}
		}
	}

	/// <summary>Checks a text and says what is wrong with it.</summary>
	public interface ITextValidator
	{
		string ErrorMessage { get; }
		bool Validate(string text);
	}

	/// <summary>
	/// The rules of a SQL Server database name beside its characters: 1 to 123 characters, not
	/// starting with a digit or '$'.
	/// </summary>
	public class SqlNameValidator : ITextValidator
	{
		public const int MaxLength = 123;
		public string ErrorMessage { get; private set; }

		public bool Validate(string text)
		{
			ErrorMessage = string.Empty;
			if (string.IsNullOrEmpty(text) || text.Length > MaxLength)
				ErrorMessage = BtStrings.IDS_DB_INVALIDNAME;
			else if (char.IsDigit(text[0]) || text[0] == '$')
				ErrorMessage = string.Format(BtStrings.IDS_DB_INVALIDFIRSTCHAR, text[0]);
			return ErrorMessage.Length == 0;
		}
	}

	/// <summary>A database name the wizard accepts: its characters and its form.</summary>
	public static class DatabaseNameValidator
	{
		/// <summary>The characters beside letters and digits that a name may hold.</summary>
		public static readonly string ValidSpecialChars = "_@#$";

		public static bool IsValid(string name)
		{
			return name != null && new SqlCharValidator().Validate(name) && new SqlNameValidator().Validate(name);
		}
	}
}
