using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Management;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using System.IO;


using Seagull.Interop;
using Seagull.Framework.OS;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem
{
	/// <summary>
	/// This class takes care of installing and uninstalling the Service.
	/// </summary>
	[RunInstaller(true)]
	public class ServiceInstaller : System.Configuration.Install.Installer
	{
		/// <summary>
		/// This must match Service.ServiceName. The SCM, DCOM and firewall steps all look the
		/// service up by this name.
		/// </summary>
		private const string cnServiceName		= "BarTender System Service";
		/// <summary>
		/// The same value is used to register and to unregister the DCOM application, so it must
		/// not change between install and uninstall.
		/// </summary>
		private const string guid						= "{BF454E5D-AAE9-4639-9458-D0D4833CA650}";
		//names "/password" and "/username" are needed to pull out the values from commandline
		private const string cnPassword			= "password";
		/// <summary>
		/// These keys have no leading "/", because InstallContext stores "/username=x" under
		/// "username".
		/// </summary>
		private const string cnUserName			= "username";

		// For group changes
		private	const string SeagullGroupName = "BarTender Users";
		private	const string SeagullGroupDescription = "BarTender Users";
		
		// These are needed for installer to decode and recover errors returned by Directory Services 
		private const int ERROR_MEMBER_IN_ALIAS = -2147023518;
		private const int ERROR_ALIAS_EXISTS = -2147023517;
		private const int ERROR_GROUP_NOT_FOUND = -2147022676;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.ServiceProcess.ServiceProcessInstaller DataServiceProcessInstaller;
		private System.ServiceProcess.ServiceInstaller DataServiceSpecificInstaller;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DataServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
			this.DataServiceSpecificInstaller = new System.ServiceProcess.ServiceInstaller();
			// 
			// DataServiceProcessInstaller
			// 
			this.DataServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.DataServiceProcessInstaller.Password = null;
			this.DataServiceProcessInstaller.Username = null;
			this.DataServiceProcessInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceProcessInstaller_AfterInstall);
			this.DataServiceProcessInstaller.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceProcessInstaller_BeforeInstall);
			// 
			// DataServiceSpecificInstaller
			// 
			this.DataServiceSpecificInstaller.ServiceName = cnServiceName;
			this.DataServiceSpecificInstaller.Description = BtStrings.IDS_DATASERVICE_DESCRIPTION;
			this.DataServiceSpecificInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
			this.DataServiceSpecificInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceInstaller_AfterInstall);
			this.DataServiceSpecificInstaller.AfterUninstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceInstaller_AfterUninstall);
			// 
			// ServiceInstaller
			//
			this.Installers.AddRange(
				new System.Configuration.Install.Installer[] {
																DataServiceProcessInstaller,
																DataServiceSpecificInstaller});
		}

		#endregion

		/// <summary>
		/// Constructor - initializes the Data Service installer
		/// </summary>
		public ServiceInstaller()
		{
			InitializeComponent();
		}

		#region Install event handlers
		/// <summary>
		/// Event handler for installing the DataService.
		/// </summary>
		private void DataServiceProcessInstaller_BeforeInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
			// This is null when no "/username" was given. The group is still created, with no
			// member, and the account stays LocalSystem.
			string fullAccountName = Context.Parameters[cnUserName];
			if (fullAccountName != null)
			{
				// EPTBS-10801 - NetBIOS style account domain name used to look up SID didn't match account name
				// Before: ".\user" => lookup ".\user" => sid domain prefix ".")
				// Now: ".\user" => lookup "MACHINENAME\user" => sid domain prefix "MACHINENAME")
				fullAccountName = Context.Parameters[cnUserName].Replace('\\', '/');

				using (System.Management.ManagementObject monitor = new System.Management.ManagementObject("Win32_ComputerSystem.Name='" + Environment.MachineName + "'")) 
				{
					String domainName = (String)monitor["domain"]; // MACHINENAME if not PartOfDomain, otherwise domain name
					bool isPartOfDomain = (bool)monitor["PartOfDomain"];
					// Remove MACHINENAME/ or ./ prefixes if using local NT Authority accounts
					if ((!isPartOfDomain && fullAccountName.StartsWith(domainName + '/', StringComparison.OrdinalIgnoreCase)) || 
						fullAccountName.StartsWith("./", StringComparison.OrdinalIgnoreCase))
					{
						// This drops everything up to and including the first slash.
						fullAccountName = (fullAccountName.Substring(fullAccountName.IndexOf('/') + 1));
					}
				}
			}

			//Add the BarTender Users group from the local machine
			AddGroupAndUser(fullAccountName);

			// If both username and password are specified, set the username and password for the
			// Data Service Process Installer to the specified values.
			if (!(String.IsNullOrEmpty(fullAccountName) || (String.IsNullOrEmpty(Context.Parameters[cnPassword]))))
			{
				DataServiceProcessInstaller.Password = Context.Parameters[cnPassword];
				//use domain or local account
				Context.Parameters[cnUserName] = fullAccountName.Replace('/', '\\');
				DataServiceProcessInstaller.Username = Context.Parameters[cnUserName];
				//if there is no domain given, set the username to be local
				if (DataServiceProcessInstaller.Username.IndexOf('\\') == -1)
				{
					// A bare name is made local: "bob" becomes ".\bob".
					DataServiceProcessInstaller.Username = ".\\" + DataServiceProcessInstaller.Username;
					Context.Parameters[cnUserName] = DataServiceProcessInstaller.Username;
				}
				//Use the user specific account instead of LocalSystem by default
				DataServiceProcessInstaller.Account = ServiceAccount.User;
			}
		}

		/// <summary>
		/// Event handler for installing the Process.
		/// </summary>
		private void DataServiceProcessInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
			
		}
		
		/// <summary>
		/// Event handler for installing the Data Service.  Registers the DCOM application and the firewall exceptions.
		/// </summary>
		private void DataServiceInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
			String path = Assembly.GetExecutingAssembly().Location;
			// DCOM registration uses only the file name. The firewall rules below use full paths.
			DCom.RegisterApplication(Path.GetFileName(path), cnServiceName, guid, true);

            // Register the app to Windows Firewall
            Support.FirewallManager firewallMngr = new FirewallManager();
            firewallMngr.RegisterApplication(path, cnServiceName);

			// Register other apps in the same installation folder
			String path2 = Path.GetDirectoryName(path) + $"\\";
			firewallMngr.RegisterApplication($"{path2}HistoryExplorer.exe", Seagull.BtSystem.BtStringResources.BtStrings.IDS_BARTENDER_HISTORY_EXPLORER_NAME);
			firewallMngr.RegisterApplication($"{path2}ReprintConsole.exe", Seagull.BtSystem.BtStringResources.BtStrings.IDS_REPRINT_CONSOLE_APP_NAME);
			firewallMngr.RegisterApplication($"{path2}SystemDatabaseWizard.exe", Seagull.BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME);
			firewallMngr.RegisterApplication($"{path2}SystemDatabaseSetup.exe", Seagull.BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DB_SETUP_NAME);

            // Configure "delayed" Auto-Start Service - Requires Vista or later
            try
            {
                // Failures from here on are swallowed and do not roll back the install already
                // done.
                using (ServiceControlManager scm = new ServiceControlManager(null, null, ServiceControlAccessRights.All))
                {
                    IntPtr hService = scm.OpenService(cnServiceName, ServiceAccessRights.All);
                    if (hService != IntPtr.Zero)
                    {
                        try
                        {
                            // Only major version 6 gets delayed start. Other versions keep plain
                            // Automatic.
                            if (Environment.OSVersion.Version.Major == 6) // 6.x: Vista, Windows 7, Windows 8, Windows Server 2008 and 2012
                            {
                                // Configure the service for "delayed" Auto-Start
                                scm.SetDelayedAutoStart(hService, true);
                            }

                            // Configure Failure actions (Restart on 1st and 2nd failure, no action afterwards)
                            ServiceFailureActions serviceFailureActions = new ServiceFailureActions();
                            // This is in seconds. The failure count resets after a day with no
                            // failure.
                            serviceFailureActions.ResetPeriod = 86400; // 1 day
                            // There are three entries: a restart on the 1st and 2nd failures, and
                            // NONE from the 3rd on.
                            serviceFailureActions.Actions = new SC_ACTION[3];
                            serviceFailureActions.Actions[0].Delay = 0; // restart service immediately
                            serviceFailureActions.Actions[0].Type = SC_ACTION_TYPE.RESTART;
                            serviceFailureActions.Actions[1].Delay = 0; // restart service immediately
                            serviceFailureActions.Actions[1].Type = SC_ACTION_TYPE.RESTART;
                            serviceFailureActions.Actions[2].Delay = 0;
                            serviceFailureActions.Actions[2].Type = SC_ACTION_TYPE.NONE;
                            serviceFailureActions.Command = null;
                            serviceFailureActions.RebootMessage = null;
                            scm.SetFailureActions(hService, serviceFailureActions);
                        }
                        finally
                        {
                            // This runs even if SetFailureActions throws, so the handle is never
                            // left open.
                            scm.CloseServiceHandle(hService);
                        }
                    }
                }
            }
            catch
            {
            }
		}

        private void DataServiceInstaller_AfterUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
			try
			{
			// A failure here must not stop the DCOM and firewall cleanup that follows.
			DeleteGroup();
			}
			catch
			{}//this operation can fail, does not matter, since it's cleanup

            String path = Assembly.GetExecutingAssembly().Location;
            DCom.UnregisterApplication(Path.GetFileName(path), guid);

            // Unregister the app from Windows Firewall
            Support.FirewallManager firewallMngr = new FirewallManager();
            firewallMngr.UnregisterApplication(path);

			// Unregister other apps in the same installation folder
			String path2 = Path.GetDirectoryName(path) + $"\\";
			firewallMngr.UnregisterApplication($"{path2}HistoryExplorer.exe");
			firewallMngr.UnregisterApplication($"{path2}ReprintConsole.exe");
			firewallMngr.UnregisterApplication($"{path2}SystemDatabaseWizard.exe");
			firewallMngr.UnregisterApplication($"{path2}SystemDatabaseSetup.exe");
		}
		#endregion
		
		
		#region Group Maintenance
		
		private void AddGroupAndUser(String userName)
		{
			
			DirectoryEntry parent;
			parent = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
			
			
			DirectoryEntry group = null;
			try
			{
				// Find throws when the group is absent. Only ERROR_GROUP_NOT_FOUND is treated as
				// absent, and any other COM error propagates.
				group = parent.Children.Find(SeagullGroupName, "group");
			}
			catch (COMException e)
			{
				if (e.ErrorCode != ERROR_GROUP_NOT_FOUND)
				{
					throw;
				}
			}
			if (group == null)
			{
				// The group is created only when missing, so reinstalling reuses the existing
				// group and its members.
				group = parent.Children.Add(SeagullGroupName, "group");
				group.Properties["Description"].Add(SeagullGroupDescription);
				group.CommitChanges();
			}
			
			//give the group OS privileges
			using (Lsa lsa = new Lsa())
			{
				// A service account supplied through "/username" needs the service logon right,
				// which it gains here through group membership.
				lsa.AddPrivileges(SeagullGroupName, "SeIncreaseQuotaPrivilege");
				lsa.AddPrivileges(SeagullGroupName, "SeAssignPrimaryTokenPrivilege");
				lsa.AddPrivileges(SeagullGroupName, "SeBatchLogonRight");
				lsa.AddPrivileges(SeagullGroupName, "SeServiceLogonRight");

			}
			//if user exists, add to group
			if (!String.IsNullOrEmpty(userName))
			{
                using (DirectoryEntry newMember = new DirectoryEntry("WinNT://" + userName + ",user"))
                {
                    try
                    {
                        group.Invoke("Add", new object[] { newMember.Path.ToString() });
                    }
                    catch (TargetInvocationException exception)
                    {
                        COMException commException = exception.InnerException as COMException;
                        if (commException != null)
                        {
                            // ERROR_MEMBER_IN_ALIAS means the user is already a member, so a
                            // reinstall with the same user does not fail.
                            if (commException.ErrorCode != ERROR_MEMBER_IN_ALIAS)
                            {
                                throw commException;
                            }
                        }
                        else
                        {
                            throw;
                        }
                    }
                    group.CommitChanges();
                }
			}

			group.Dispose();
		}

		
		private void DeleteGroup()
		{
			//remove privileges
			using (Lsa lsa = new Lsa())
			{
				// Rights are removed while the group still exists, because LSA assigns them to the
				// group account.
				lsa.RemovePrivileges(SeagullGroupName);
			}

			// Delete the group
			using (DirectoryEntry parent = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer"))
			{
				using (DirectoryEntry group = new DirectoryEntry("WinNT://" + Environment.MachineName + @"/" + SeagullGroupName + ",group"))
				{
					// This throws if the group is already gone. The uninstall handler ignores
					// that.
					parent.Children.Remove(group);
				}
			}
		}

		#endregion
		
	}
}
