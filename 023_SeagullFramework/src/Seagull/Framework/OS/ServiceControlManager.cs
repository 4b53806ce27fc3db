/*
 * Wraps an open service control manager handle and changes two settings of a service: delayed
 * automatic start and what happens when it fails. The caller builds the manager, opens a service
 * handle with OpenService, passes that handle to the setters, and closes it with
 * CloseServiceHandle before disposing the manager. The SC_ACTION array of ServiceFailureActions is
 * copied into unmanaged memory for one ChangeServiceConfig2W call and freed right after it.
 * Opening the manager and the two setters throw Win32Exception, built from the thread's last
 * error, when they fail.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Seagull.Framework.OS
{
    /// <summary>
    /// These are access masks passed to OpenSCManager as uint; All covers Connect.
    /// </summary>
    [Flags]
    public enum ServiceControlAccessRights : uint { Connect = 0x0001, All = 0xF003F }

    /// <summary>
    /// These are passed to OpenService as uint; All covers QueryConfig and ChangeConfig.
    /// </summary>
    [Flags]
    public enum ServiceAccessRights : uint { QueryConfig = 0x0001, ChangeConfig = 0x0002, All = 0xF01FF }

    public enum SC_ACTION_TYPE : uint { NONE = 0, RESTART = 1, REBOOT = 2, RUN_COMMAND = 3 }

    /// <summary>
    /// Two 32-bit fields in sequential layout, so each action takes 8 bytes and the actions can be
    /// laid end to end as a native array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SC_ACTION
    {
        public SC_ACTION_TYPE Type;
        /// <summary>
        /// The wait in milliseconds before the service control manager takes the action.
        /// </summary>
        public uint Delay;
    }

    /// <summary>What the service control manager does when the service fails.</summary>
    public class ServiceFailureActions
    {
        /// <summary>Seconds without failure after which the failure count goes back to zero.</summary>
        public int ResetPeriod;
        public string RebootMessage;
        public string Command;
        public SC_ACTION[] Actions;
    }

    /// <summary>The Windows service control manager (advapi32): the service settings the installer makes.</summary>
    public class ServiceControlManager : IDisposable
    {
        /// <summary>
        /// Each info level of ChangeServiceConfig2W reads a different structure, so each constant
        /// must go to the overload that passes that structure.
        /// </summary>
        private const int SERVICE_CONFIG_FAILURE_ACTIONS = 2;
        private const int SERVICE_CONFIG_DELAYED_AUTO_START_INFO = 3;

        /// <summary>
        /// CharSet.Unicode marshals both strings as wide strings, which is what the W entry point
        /// expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SERVICE_FAILURE_ACTIONS
        {
            public int dwResetPeriod;
            public string lpRebootMsg;
            public string lpCommand;
            public int cActions;
            public IntPtr lpsaActions;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, uint access);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr scm, string serviceName, uint access);

        [DllImport("advapi32.dll", SetLastError = true, EntryPoint = "CloseServiceHandle")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("advapi32.dll", SetLastError = true, EntryPoint = "ChangeServiceConfig2W")]
        private static extern bool ChangeServiceConfig2(IntPtr service, int infoLevel, ref SERVICE_FAILURE_ACTIONS info);

        /// <summary>
        /// At the delayed-start level the info is a single BOOL, passed as a reference to an int
        /// holding 0 or 1.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, EntryPoint = "ChangeServiceConfig2W")]
        private static extern bool ChangeServiceConfig2(IntPtr service, int infoLevel, ref int delayedAutoStart);

        private IntPtr m_scm;

        public ServiceControlManager(string machineName, string databaseName, ServiceControlAccessRights access)
        {
            // A null machine name means the local machine.
            m_scm = OpenSCManager(machineName, databaseName, (uint)access);
            if (m_scm == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        public IntPtr OpenService(string serviceName, ServiceAccessRights access)
        {
            // On failure this returns IntPtr.Zero and does not throw. The caller must check the
            // handle; SetLastError lets it read Marshal.GetLastWin32Error.
            return OpenService(m_scm, serviceName, (uint)access);
        }

        public void CloseServiceHandle(IntPtr service)
        {
            CloseHandle(service);
        }

        public void SetDelayedAutoStart(IntPtr service, bool delayed)
        {
            int value = delayed ? 1 : 0;
            if (!ChangeServiceConfig2(service, SERVICE_CONFIG_DELAYED_AUTO_START_INFO, ref value))
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        public void SetFailureActions(IntPtr service, ServiceFailureActions actions)
        {
            // SC_ACTION takes 8 bytes, so three actions need a 24-byte block.
            int size = Marshal.SizeOf(typeof(SC_ACTION));
            // An empty Actions array allocates zero bytes and sends cActions 0; a null Actions
            // throws before anything is allocated.
            IntPtr array = Marshal.AllocHGlobal(size * actions.Actions.Length);
            try
            {
                // fDeleteOld is false because the new block holds no earlier structure to release.
                for (int i = 0; i < actions.Actions.Length; i++)
                    Marshal.StructureToPtr(actions.Actions[i], array + i * size, false);
                SERVICE_FAILURE_ACTIONS info = new SERVICE_FAILURE_ACTIONS
                {
                    dwResetPeriod = actions.ResetPeriod, lpRebootMsg = actions.RebootMessage, lpCommand = actions.Command,
                    cActions = actions.Actions.Length, lpsaActions = array,
                };
                // The native call stores the actions in the service's configuration, so the block
                // is no longer needed once it returns.
                if (!ChangeServiceConfig2(service, SERVICE_CONFIG_FAILURE_ACTIONS, ref info))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                // This runs whether or not the call succeeds, so the unmanaged array is released
                // on both paths.
                Marshal.FreeHGlobal(array);
            }
        }

        public void Dispose()
        {
            // Only the manager handle is closed; service handles from OpenService must be closed
            // separately. Clearing the field makes a second Dispose do nothing.
            if (m_scm != IntPtr.Zero)
                CloseHandle(m_scm);
            m_scm = IntPtr.Zero;
        }
    }
}
