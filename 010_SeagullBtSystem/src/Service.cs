using System.ServiceProcess;
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Threading;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Security.Principal;
using System.Globalization;
using System.Security.AccessControl;


using Seagull.BtSystem.Server;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Diagnostics;
using Seagull.Framework.Utility;
using System.Runtime.Serialization.Formatters;


namespace Seagull.BtSystem
{
	/// <summary>
	/// This class handles all of the business logic for the service itself.
	/// The main function of the service is to create TcpIp and Ipc "channels"
	/// that allow clients in the local machine or from another machine to talk
	/// to our service.
	/// </summary>
	public class Service :  ServiceBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TcpServerChannel m_TCPChannel = null;
		private IpcServerChannel m_IPCChannel = null;
        protected Thread m_thread = null;
        private const int KEY_QUERY_VALUE = (0x0001);
        private const int KEY_NOTIFY = (0x0010);
        private const int STANDARD_RIGHTS_READ = (0x00020000);
        private const int REG_NOTIFY_CHANGE_LAST_SET = (0x0004);
        private static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegOpenKeyEx(IntPtr hKey, String subKey, uint options, int samDesired, out IntPtr phkResult);

        [DllImport("advapi32.dll", SetLastError = true)]
		static extern int RegNotifyChangeKeyValue(IntPtr hKey, Boolean bWatchSubtree, int dwNotifyFilter, IntPtr hEvent, Boolean fAsynchronous);

		[DllImport("advapi32.dll", SetLastError=true)] 
		static extern int RegCloseKey(IntPtr hKey);

		public Service()
		{
			InitializeComponent();
		}

		/// <summary>
        /// Loads the service properties from file.
		/// </summary>
        public static void LoadFromFile()
		{
			try
			{
                
                Server.ServiceProperties.Load();
                Server.ServiceProperties.Apply(false);
			}
			catch (System.Exception exception)
			{
                DataServiceTrace.TraceError(MsgNum.kCannotLoadServerOptionFromFile, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_LOAD_SERVICE_OPTIONS_FROM_FILE + ": ", exception);
			}
		}

        ///<summary>
        ///Compute and return a universal security descriptor that gives access
        ///to all users.
        ///</summary>
        CommonSecurityDescriptor GetUsersSecurityDescriptor()
        {
            SecurityIdentifier worldSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            DiscretionaryAcl dacl = new DiscretionaryAcl(false, false, 1);
            dacl.AddAccess(AccessControlType.Allow, worldSID, -1, InheritanceFlags.None, PropagationFlags.None);
            return new CommonSecurityDescriptor(false, false, ControlFlags.GroupDefaulted | ControlFlags.OwnerDefaulted | ControlFlags.DiscretionaryAclPresent, null, null, null, dacl);
        }

        /// <summary>
        /// Mono has no IpcServerChannel constructor that takes a security descriptor (and fails the
        /// whole calling method when it is compiled), so that form is built in its own method and
        /// called on .NET only; under Mono the channel's socket file gets the file system's access.
        /// </summary>
        private static IpcServerChannel CreateIpcChannel(IDictionary properties, IServerChannelSinkProvider provider, CommonSecurityDescriptor securityDescriptor)
        {
            if (Type.GetType("Mono.Runtime") != null)
                return new IpcServerChannel(properties, provider);
            return CreateIpcChannelWithDescriptor(properties, provider, securityDescriptor);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static IpcServerChannel CreateIpcChannelWithDescriptor(IDictionary properties, IServerChannelSinkProvider provider, CommonSecurityDescriptor securityDescriptor)
        {
            return new IpcServerChannel(properties, provider, securityDescriptor);
        }

        /// <summary>
        /// Overrides OnStart to create our registered TcpIp and Ipc channels.
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
		{
            //set initial service state
            ServerState.State = ServerState.States.Starting;

			LoadFromFile();

            // MKS152640 - The service was not picking up the culture/language preferred by BT in the lazy-init languageDB.
            // Read it from the registry and apply it if found.
            CultureInfo languageCulture = Thread.CurrentThread.CurrentCulture;
            languageCulture = UiHelper.ReadRegistryLanguagePath();
            if (languageCulture != null)
            {
                BtStrings.Culture = languageCulture;
            }
            

			// Setup the TcpIp and Ipc channels
			try
			{
				BinaryServerFormatterSinkProvider tcpChannelProvider = new BinaryServerFormatterSinkProvider();
				tcpChannelProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
				IDictionary tcpProperties = new Hashtable();
				tcpProperties["name"] = "tcp data service";
				tcpProperties["port"] = ServiceProperties.DataServiceSettings.TcpPortDataService;
				tcpProperties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
				tcpProperties["secure"] = true;
				m_TCPChannel = new TcpServerChannel(tcpProperties, tcpChannelProvider);
				ChannelServices.RegisterChannel(m_TCPChannel, false);
			}
			catch(System.Exception e)
			{
                DataServiceTrace.TraceError(MsgNum.kCannotCreateTcpIpChannel, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_CREATE_TCPIP_CHANNEL + ": ", e);
			}

			try
			{
				BinaryServerFormatterSinkProvider ipcChannelProvider = new BinaryServerFormatterSinkProvider();
				ipcChannelProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
				IDictionary ipcProperties = new Hashtable();
				ipcProperties["name"] = "ipc data service";
				ipcProperties["priority"] = "20";
				ipcProperties["portName"] = ServiceProperties.DataServiceSettings.IpcPortDataService;
				ipcProperties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
				ipcProperties["secure"] = true;
                ipcProperties["exclusiveAddressUse"] = false;

                CommonSecurityDescriptor securityDescriptor = null;
                if (ServiceProperties.DataServiceSettings.IpcAuthorizedGroupDataService.EqualInvariantCultureIgnoreCase("Users"))
                {
                    // For the Users group, use a custom security descriptor that grants access to everyone
                    // instead of passing the group as the authorized group.
                    securityDescriptor = GetUsersSecurityDescriptor();
                }
                else
                {
                    ipcProperties["authorizedGroup"] = ServiceProperties.DataServiceSettings.IpcAuthorizedGroupDataService;
                }
                m_IPCChannel = CreateIpcChannel(ipcProperties, ipcChannelProvider, securityDescriptor);
                ChannelServices.RegisterChannel(m_IPCChannel, false);
            }
			catch(System.Exception e)
			{
                DataServiceTrace.TraceError(MsgNum.kCannotCreateIpcChannel, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_CREATE_IPC_CHANNEL + ": ", e);
			}

			// Register our Data Service with the remoting system
			try
			{
				RemotingConfiguration.RegisterWellKnownServiceType(
					typeof(DataService),
					ServiceProperties.DataServiceSettings.DataServiceSingleton,
					WellKnownObjectMode.Singleton
					);
			}
			catch(System.Exception e)
			{
                DataServiceTrace.TraceError(MsgNum.kCannotRegisterRemoteServiceTypes, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_REGISTER_REMOTE_SERVICE_TYPES+ ": ", e);
			}

			DataServiceSingleton.Start();

            // MKS152640 - Monitor the registry for changes to the language preferred by BT.
            m_thread = new Thread(new ThreadStart(RunLanguageMonitor));
            m_thread.IsBackground = true;
            m_thread.Start();
		}

		/// <summary>
		/// Override OnStop to free up our TcpIp and Ipc resources
		/// </summary>
		protected override void OnStop()
		{
            //set service state
            ServerState.State = ServerState.States.Stopping;

			// MKS152640 - Stop monitoring the registry for changes to the language code
            if (m_thread != null)
                m_thread.Abort();

			// MKS137265, MKS134878 BarTender should not try to delete its print jobs if the data service is getting stopped
			BtRequestManager.Stop();

			DataServiceSingleton.Stop();

			if ( m_TCPChannel != null )
			{
				ChannelServices.UnregisterChannel(m_TCPChannel);
				m_TCPChannel.StopListening(null);
				m_TCPChannel = null;
			}

			if ( m_IPCChannel != null )
			{
				ChannelServices.UnregisterChannel(m_IPCChannel);
				m_IPCChannel.StopListening(null);
				m_IPCChannel = null;
			}
		}

        /// <summary>
        /// Detect changes to the language setting in the registry under HKEY_LOCAL_MACHINE.
        /// Update the culture and clear the cached data if it changed.
        /// </summary>
        protected unsafe void RunLanguageMonitor()
        {
            try
            {
                IntPtr hRegKey;
                IntPtr hEvent = (IntPtr)0;
                int errorCode = RegOpenKeyEx(HKEY_LOCAL_MACHINE, UiHelper.RegistryLanguagePath, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_NOTIFY, out hRegKey);
                if (errorCode != 0)
                {
                    throw new System.ComponentModel.Win32Exception(errorCode);
                }
                // Wait for the Registry Key to change
                while (true)
                {
                    RegNotifyChangeKeyValue(hRegKey, true, REG_NOTIFY_CHANGE_LAST_SET, hEvent, false);
                    ApplyRegistryLanguage();
                }
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // No advapi32 (Mono on Linux): look at the registry (Mono's own) every few seconds instead.
                while (true)
                {
                    Thread.Sleep(LanguagePollInterval);
                    ApplyRegistryLanguage();
                }
            }
            catch
            {
            }
        }

        /// <summary>How often the language is looked up where the registry cannot notify a change.</summary>
        public static TimeSpan LanguagePollInterval = TimeSpan.FromSeconds(5);

        private static void ApplyRegistryLanguage()
        {
            CultureInfo newLanguageCulture = UiHelper.ReadRegistryLanguagePath();
            if (newLanguageCulture != null && newLanguageCulture.LCID != BtStrings.Culture.LCID)
            {
                DataServiceSingleton.SuspendAllThreads();
                DataServiceSingleton.ClearAllCaches();
                BtStrings.Culture = newLanguageCulture;
                DataServiceSingleton.ResumeAllThreads();
            }
        }

		/// <summary>
		/// Overload Dispose.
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
		/// Required method for Designer support.  Use properties window to change the ServiceName.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ServiceName = "BarTender System Service";
		}

		#endregion
	}
}
