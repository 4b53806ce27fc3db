using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Support
{
    /// <summary>Starts the suite's other programs.</summary>
    public static class SeagullAppManager
    {
        private static string m_wizardPath;

        /// <summary>The system database wizard: SystemDatabaseWizard.exe beside this program unless set.</summary>
        public static string DatabaseWizardPath
        {
            get { return m_wizardPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemDatabaseWizard.exe"); }
            set { m_wizardPath = value; }
        }

        /// <summary>Runs the wizard with the arguments and waits for it to end; returns its exit code.</summary>
        public static int RunDatabaseWizard(string[] args)
        {
            using (Process process = LaunchDatabaseWizardProcess(args))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>Starts the wizard with the arguments; throws SeagullMessageException when it is not there.</summary>
        public static Process LaunchDatabaseWizardProcess(string[] args)
        {
            return Launch(DatabaseWizardPath, args);
        }

        /// <summary>Starts the security console, SecurityCenter.exe beside this program.</summary>
        public static void LaunchSecurityCenter()
        {
            Launch(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecurityCenter.exe"), new string[0]).Dispose();
        }

        private static Process Launch(string path, string[] args)
        {
            if (!File.Exists(path))
                throw new SeagullMessageException(SeagullMessage.MsgNum.IDS_PROGRAM_NOT_FOUND, path);
            string arguments = string.Join(" ", args.Select(Quote));
            ProcessStartInfo start = new ProcessStartInfo(path, arguments) { UseShellExecute = false };
            // Under Mono a .NET program is started through the runtime.
            if (Type.GetType("Mono.Runtime") != null && path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                start = new ProcessStartInfo("mono", Quote(path) + " " + arguments) { UseShellExecute = false };
            return Process.Start(start);
        }

        private static string Quote(string arg)
        {
            return arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0 ? arg : "\"" + arg.Replace("\"", "\\\"") + "\"";
        }
    }
}
