/*
 * Adds and removes inbound Windows Firewall allow rules for a program by running netsh advfirewall
 * and waiting for it to exit; netsh's exit code is not read.
 */
using System.Diagnostics;

namespace Seagull.BtSystem.Support
{
    /// <summary>Windows Firewall exceptions for the suite's programs (through netsh).</summary>
    public class FirewallManager
    {
        public void RegisterApplication(string path, string name)
        {
            Netsh(string.Format("advfirewall firewall add rule name=\"{0}\" dir=in action=allow program=\"{1}\" enable=yes", name, path));
        }

        public void UnregisterApplication(string path)
        {
            // name=all deletes every rule tied to this program path, whatever name it was added
            // under.
            Netsh(string.Format("advfirewall firewall delete rule name=all program=\"{0}\"", path));
        }

        private static void Netsh(string arguments)
        {
            // Runs netsh without a shell or window and blocks until it ends.
            using (Process process = Process.Start(new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, CreateNoWindow = true }))
                process.WaitForExit();
        }
    }
}
