/*
 * Wraps each IDataService operation in a call that gets a fresh proxy for the configured URL,
 * invokes one method, and turns any exception into a fallback value. The constructor registers a
 * client channel for the URL's scheme once per process, under a shared lock. Call<T> is the single
 * path every public method takes: it supplies the proxy, catches, stores the exception in the ref
 * argument and returns the fallback. Operations that return nothing use a dummy bool result. Those
 * with out parameters pack them into an array, because a lambda cannot assign the enclosing
 * method's out parameters.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;

namespace Seagull.BtSystem.Client
{
    /// <summary>
    /// Calls the data service through a remoting proxy made afresh for each call, so nothing is
    /// held between calls. Errors come back in the trailing ref Exception; the calls without one
    /// answer null, false or Failed instead.
    /// </summary>
    public class ServerStatelessConnection
    {
        /// <summary>
        /// The lock is static because channel registration is process-wide. Without it, two
        /// connections made at once could both find no channel and both register one, and
        /// registering a name twice throws.
        /// </summary>
        private static readonly object m_channelLock = new object();
        private readonly string m_url;

        /// <param name="url">tcp://host:port/uri or ipc://portName/uri of the DataService singleton.</param>
        public ServerStatelessConnection(string url)
        {
            m_url = url;
            // The scheme picks the channel: 'ipc:' in any letter case gives IPC, and anything else
            // gives TCP.
            RegisterClientChannel(url.StartsWith("ipc:", StringComparison.OrdinalIgnoreCase));
        }

        public string Url { get { return m_url; } }

        private static void RegisterClientChannel(bool ipc)
        {
            string name = ipc ? "ipc data service client" : "tcp data service client";
            lock (m_channelLock)
            {
                // There is one channel per name, and later connections reuse it whatever URL they
                // carry.
                if (ChannelServices.GetChannel(name) != null)
                    return;
                IDictionary properties = new Hashtable();
                properties["name"] = name;
                properties["secure"] = true;
                // Setting 'secure' together with Impersonation lets the service act under the
                // caller's Windows identity.
                properties["tokenImpersonationLevel"] = System.Security.Principal.TokenImpersonationLevel.Impersonation;
                IChannel channel = ipc ? (IChannel)new IpcClientChannel(properties, null) : new TcpClientChannel(properties, null);
                ChannelServices.RegisterChannel(channel, false);
            }
        }

        private IDataService Service
        {
            // Activator.GetObject only builds a proxy and does not contact the service. An
            // unreachable service therefore shows up as an exception on the first method call,
            // inside Call.
            get { return (IDataService)Activator.GetObject(typeof(IDataService), m_url); }
        }

        private T Call<T>(Func<IDataService, T> call, T failed, ref Exception ex)
        {
            try
            {
                return call(Service);
            }
            catch (Exception e)
            {
                // ex is assigned only on failure, so a caller reusing one variable across calls
                // must reset it to null to tell a new error from an old one.
                ex = e;
                return failed;
            }
        }

        public void Disconnect()
        {
        }

        /// <param name="bLatest">Have the service read its settings file again.</param>
        /// <param name="timeout">Unused (the remoting channel's own time-out applies).</param>
        /// <returns>The options, or null when the service cannot be reached.</returns>
        public XmlDataService GetDataServiceOptions(bool bLatest, int timeout)
        {
            Exception ex = null;
            // The local ex is dropped, so a failure reads as null with no exception to inspect.
            return Call(s => s.GetDataServiceOptions(bLatest), null, ref ex);
        }

        public SetPropertiesResult SetServiceProperties(string xmlSettings, object reserved, int timeout)
        {
            Exception ex = null;
            // A transport failure also comes back as Failed, so AccessDenied can only be the
            // service's own answer.
            return Call(s => s.SetServiceProperties(xmlSettings), SetPropertiesResult.Failed, ref ex);
        }

        public void RefreshMaintenancePlans(bool bForce, ref Exception ex)
        {
            // The bool is a placeholder that is discarded; only ex tells whether the call
            // succeeded.
            Call(s => { s.RefreshMaintenancePlans(bForce); return true; }, false, ref ex);
        }

        public void BecomeMaintenancePrimary(bool bPrimary, ref Exception ex)
        {
            Call(s => { s.BecomeMaintenancePrimary(bPrimary); return true; }, false, ref ex);
        }

        public bool IsMaintenanceEnabled(ref Exception ex)
        {
            return Call(s => s.IsMaintenanceEnabled(), false, ref ex);
        }

        public void EnableMaintenance(bool bEnable, ref Exception ex)
        {
            Call(s => { s.EnableMaintenance(bEnable); return true; }, false, ref ex);
        }

        /// <param name="timeout">Unused (the remoting channel's own time-out applies).</param>
        public DbMaintenanceInfo GetScheduledPlanInfo(int taskIndex, int timeout, ref Exception ex)
        {
            return Call(s => s.GetScheduledPlanInfo(taskIndex), null, ref ex);
        }

        /// <summary>Both times are DateTime.MinValue when the service cannot be asked.</summary>
        public void GetMaintenanceServerTimes(out DateTime serverNow, out DateTime serverUtcNow, ref Exception ex)
        {
            // On failure both times are MinValue, so check ex before treating them as a server
            // reading for RemoteTimeHelper.Update.
            DateTime[] times = Call(s => { DateTime now, utc; s.GetMaintenanceServerTimes(out now, out utc); return new[] { now, utc }; },
                new[] { DateTime.MinValue, DateTime.MinValue }, ref ex);
            serverNow = times[0];
            serverUtcNow = times[1];
        }

        public EPlanRunStatus GetPlanRunStatus(int planId, ref Exception ex)
        {
            return Call(s => s.GetPlanRunStatus(planId), EPlanRunStatus.Unknown, ref ex);
        }

        public DbMaintenanceInfo GetPlanInfo(int planId, ref Exception ex)
        {
            return Call(s => s.GetPlanInfo(planId), null, ref ex);
        }

        public int RunPlanNow(string planName, ref Exception ex)
        {
            // The value -1 (UninitializedId) marks a run that was not queued.
            return Call(s => s.RunPlanNow(planName), DbMaintenanceInfo.UninitializedId, ref ex);
        }

        public int RunTask(DataServiceMaintenanceTasksTask task, ref Exception ex)
        {
            return Call(s => s.RunTask(task), DbMaintenanceInfo.UninitializedId, ref ex);
        }

        public string GetDatabaseVersion(ref Exception ex)
        {
            return Call(s => s.GetDatabaseVersion(), null, ref ex);
        }

        public bool TestDbAccess(string connectionString, out bool emptyDb, ref Exception ex)
        {
            // Index 0 carries the result and index 1 the empty flag; on failure both are false.
            bool[] result = Call(s => { bool empty; bool ok = s.TestDbAccess(connectionString, out empty); return new[] { ok, empty }; },
                new[] { false, false }, ref ex);
            emptyDb = result[1];
            return result[0];
        }

        public bool IsDbUpgradeRequired(ref Exception ex)
        {
            return Call(s => s.IsDbUpgradeRequired(), false, ref ex);
        }

        public void AddPrintJob(string printerName, string printerModel, string portName, uint spoolerId, Guid printJobGuid, ref Exception ex)
        {
            Call(s => { s.AddPrintJob(printerName, printerModel, portName, spoolerId, printJobGuid); return true; }, false, ref ex);
        }
    }
}
