/*
 * Looks up local Windows groups and user accounts through WMI queries limited to this machine's
 * domain, and turns each result into a UserAccount. GetLocalAccount returns one account by exact
 * name, or null. The public Find returns built-in accounts (found by BuiltInAccountManager), then
 * groups, then users. The private Find builds a WQL condition from the domain plus an optional
 * name prefix, and CreateUserAccount converts each returned object. On Windows NT 5.0 the prefix
 * is matched on the client instead. Errors are swallowed in GetLocalAccount and printed to the
 * console in Find.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Net;
using System.Management;

namespace Seagull.Security.Configuration
{
	public class LocalAccountManager
	{
		#region Private

		internal const string Win32_Account = "Win32_Account";
		internal const string Win32_Group = "Win32_Group";
		internal const string Win32_UserAccount = "Win32_UserAccount";

		private const string DomainCondition = "Domain='{0}'";
		private const string NameCondition = " AND Name='{0}'";
		private const string NamePatternCondition = " AND Name LIKE '{0}%'";

		#endregion

		#region Methods

		internal static UserAccount GetLocalAccount(string name)
		{
			UserAccount localAccount = null;

			string condition = String.Format(DomainCondition, Dns.GetHostName());
			if (!String.IsNullOrEmpty(name))
			{
				// An exact Name clause. With no name the query matches every account in the
				// domain.
				condition += String.Format(NameCondition, EscapeWql(name));
			}

			SelectQuery query = new SelectQuery(Win32_Account, condition);
			try
			{
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
				ManagementObjectCollection objects = searcher.Get();
				// A result is returned only when exactly one object matches. Zero or several
				// matches give null.
				if (objects.Count == 1)
				{
					foreach (ManagementObject obj in objects)
					{
						localAccount = CreateUserAccount(obj);
					}
				}
			}
			catch (Exception)
			{ }
			return localAccount;
		}

		public static List<UserAccount> Find(string name)
		{
			List<UserAccount> rv = new List<UserAccount>();
			// No duplicates are removed across the three sources.
			rv.AddRange(BuiltInAccountManager.Find(name));
			rv.AddRange(Find(name, Win32_Group));
			rv.AddRange(Find(name, Win32_UserAccount));
			return rv;
		}

		private static List<UserAccount> Find(string name, string className)
		{
			List<UserAccount> lst;
			lst = new List<UserAccount>();
			bool pre_vista = false;
			OperatingSystem os = Environment.OSVersion;
			// Windows NT version 5.0 sets the flag. That turns off the LIKE clause so the name is
			// filtered in the loop below.
			if (os.Platform == PlatformID.Win32NT &&
				os.Version.Major == 5 &&
				os.Version.Minor == 0)
			{
				pre_vista = true;
			}
			string condition = String.Format(DomainCondition, Environment.MachineName);
			if (!String.IsNullOrEmpty(name) &&
				!pre_vista)  // Filter at the server level if not Windows 2000 pro.
			{
				// The LIKE pattern makes this a prefix match, e.g. "adm" matches "Administrator".
				condition += String.Format(NamePatternCondition, EscapeWql(name));
			}
			try
			{
				// Mono has no WMI: already the query throws there, and no account is found.
				SelectQuery query = new SelectQuery(className, condition);
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
				string acctName;
				foreach (ManagementObject obj in searcher.Get())
				{
					if (pre_vista)
					{
						acctName = obj["Name"] as string;
						// Case-insensitive prefix test on the client, the same rule the LIKE
						// clause applies on the server.
						if (!String.IsNullOrEmpty(acctName) &&
							acctName.ToLowerInvariant().StartsWith(name.ToLowerInvariant()))
						{
							lst.Add(CreateUserAccount(obj));
						}
					}
					else
					{
						lst.Add(CreateUserAccount(obj));
					}
				}
			}
			catch (Exception e)
			{
				// The list is returned even after an error, holding whatever was added before the
				// failure.
				Console.WriteLine(e.ToString());
			}
			return lst;
		}

		private static string EscapeWql(string value)
		{
			// Backslashes are doubled before quotes are escaped, so the added escape backslashes
			// are not doubled again: O'Brien becomes O\'Brien.
			return value.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		private static UserAccount CreateUserAccount(ManagementObject mObject)
		{
			UserAccount userAccount = null;

			string className = mObject.ClassPath.ClassName;
			// Any other WMI class throws. The callers' catch blocks absorb this: GetLocalAccount
			// returns null and Find stops adding.
			if (className != Win32_Group &&
				className != Win32_UserAccount)
			{
				throw new ArgumentException("The ManagementObject specified does not represent a Windows user or group.");
			}

			userAccount = new UserAccount();
			userAccount.AccountType = (className == Win32_UserAccount) ?
				AccountType.User : AccountType.Group;

			if (userAccount.AccountType == AccountType.User)
			{
				string fullName = mObject["FullName"] as string;
			}
			string name = mObject["Name"] as string;
			string caption = mObject["Caption"] as string;
			string sid = mObject["SID"] as string;
			string domain = mObject["Domain"] as string;
			// Only non-empty WMI values are copied, so missing properties keep the UserAccount
			// defaults. Name fills both Name and LogonName.
			if (!String.IsNullOrEmpty(name))
			{
				userAccount.Name = name;
				userAccount.LogonName = name;
			}
			if (!String.IsNullOrEmpty(caption))
			{
				userAccount.Caption = caption;
			}
			if (!String.IsNullOrEmpty(domain))
			{
				userAccount.Domain = domain;
			}
			if (!String.IsNullOrEmpty(sid))
			{
				userAccount.SID = sid;
			}
			return userAccount;
		}

		#endregion
	}
}
