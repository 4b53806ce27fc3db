/*
 * Answers whether User Account Control exists and is on and whether the process runs as
 * administrator, and starts a program through the shell's elevation prompt. The three checks do
 * not depend on each other. RunElevatedProcess quotes each argument, adds "/elevated" at the end,
 * and rethrows the shell's Win32Exception as ElevationException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using Microsoft.Win32;

namespace Seagull.Framework.OS
{
    /// <summary>Windows User Account Control: is it on, are we elevated, run a program elevated.</summary>
    public static class Elevation
    {
        public class ElevationException : Exception
        {
            public ElevationException(string message, Exception inner) : base(message, inner) { }
        }

        public static bool UACSupported()
        {
            // True only on an NT-family platform whose major version is 6 or higher; earlier
            // Windows versions have no UAC.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        public static bool UACEnabled()
        {
            // A missing key counts as disabled, and a missing EnableLUA value defaults to 0, which
            // also counts as disabled.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
                return key != null && Convert.ToInt32(key.GetValue("EnableLUA", 0)) != 0;
        }

        public static bool IsElevated()
        {
            // With UAC on, an administrator's filtered token reports false here until the process
            // runs elevated.
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>Starts the program elevated with the arguments and "/elevated".</summary>
        public static Process RunElevatedProcess(string path, string[] args)
        {
            // Each argument is wrapped in double quotes, so {"a b", "c"} becomes "a b" "c"
            // /elevated, and an empty array gives " /elevated" with a leading space.
            ProcessStartInfo start = new ProcessStartInfo(path, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")) + " /elevated")
            {
                // The runas verb takes effect only through shell execution, so UseShellExecute
                // must stay true or no elevation prompt appears.
                UseShellExecute = true,
                Verb = "runas",
            };
            try
            {
                return Process.Start(start);
            }
            catch (Win32Exception ex)
            {
                // A refused prompt or an unstartable file reaches callers as ElevationException,
                // with the original exception kept as its inner exception.
                throw new ElevationException(ex.Message, ex);
            }
        }
    }
}
