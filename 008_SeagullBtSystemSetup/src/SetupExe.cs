/*
 * Entry point for the system database setup program. Main parses the command-line switches and
 * sets up logging, then takes one of three paths: it opens the help topic, it runs maintenance
 * operations after edition and permission checks, or it shows the setup dialog. Maintenance runs
 * through PerformOperations, which passes each switch to MaintenanceOperation in a fixed order.
 * Parse and option-combination failures arrive as argument exceptions, which Main logs with
 * message numbers. The log is flushed and closed on every exit from Main.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Holds only static members, and Main is the only path in.
    /// </summary>
    class SetupExe
	{
        #region Command line Arguments
        /// <summary>
        /// The value is converted to an Int32 and used as the window handle passed to
        /// Program.ShowDialog.
        /// </summary>
        private const string cnsParentHWND = "ParentHWND";
        /// <summary>
        /// Passed unchanged to Program.ShowDialog when no maintenance switch is given.
        /// </summary>
        private const string cnsLanguage = "Language";

        // Code assumes the backup path is stored with this value.
        private const string cnsBackup = "Backup";
        // Code assumes the restore path is stored with this value.
        private const string cnsRestore = "Restore";

        /// <summary>
        /// Purge, RunMaintenance, Silent and Help are registered without the colon suffix and are
        /// only tested with IsAssigned.
        /// </summary>
        private const string cnsPurge = "Purge";
        private const string cnsRunMaintenance = "RunMaintenance";
        private const string cnsLog = "Log";
        private const string cnsSilent = "Silent";
        private const string cnsHelp = "?";

        /// <summary>
        /// Appended to the switches whose values are read later: parent handle, language, backup
        /// and restore path, and log file.
        /// </summary>
        private const string cnsColon = ":";

        /// <summary>
        /// Relative path, localized for the current culture by UiHelper.GetLocalizedFilename before
        /// it is opened.
        /// </summary>
        private const string cnsHelpFile = @"Help\BtSystem.Configure.chm";
        #endregion //Command line Arguments

        /// <summary>
        /// Main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Passed as the parser's first constructor argument.
            bool fPermissively = false;

            CommandLineParser parser = new CommandLineParser(fPermissively, new string[] {
                                                                                        cnsParentHWND+cnsColon,
                                                                                        cnsLanguage+cnsColon,
                                                                                        cnsBackup+cnsColon, 
                                                                                        cnsRestore+cnsColon,
                                                                                        cnsLog+cnsColon,
                                                                                        cnsPurge, 
                                                                                        cnsRunMaintenance,
                                                                                        cnsSilent, 
                                                                                        cnsHelp
                                                                                     });
            try
            {
                // Logging is set up before parsing so that parse and validation exceptions caught
                // below can be logged.
                LogPublisher.Initialize(BtStrings.IDS_SYSTEM_DB_SETUP_NAME, SourceLevels.All, false, true);
                // Registered under Program.SeagullListenerName so that the Silent switch can later
                // turn this listener off by name.
                SeagullMessageTraceListener defaultListener = new SeagullMessageTraceListener();
                defaultListener.Name = Program.SeagullListenerName;
                defaultListener.Filter = new SeagullMessageTraceFilter(SourceLevels.All);
                LogPublisher.AddListener(defaultListener);
                // Parse and Validate report bad input by throwing, which ends the try block.
                parser.Parse(args);
                parser.Validate();

                if (parser.IsAssigned(cnsSilent))
                {
                    // Only the message listener is turned off, so a log file added next still
                    // receives every entry.
                    LogPublisher.FilterListener(Program.SeagullListenerName, SourceLevels.Off);
                }

                string logFile = parser[cnsLog];
                if (!string.IsNullOrEmpty(logFile))
                {
                    // Added after the Silent check, so file logging works whether or not Silent is
                    // given.
                    LogPublisher.AddFileListener("File01", logFile, true);
                }

                // With no handle a zero handle is used. A value that isn't an Int32 makes
                // Convert.ToInt32 throw a FormatException, which neither catch clause handles; the
                // finally block still runs.
                IntPtr hWnd = (string.IsNullOrEmpty(parser[cnsParentHWND])) ? new IntPtr(0) : new IntPtr(Convert.ToInt32(parser[cnsParentHWND]));

                // Help is handled before any maintenance switch and returns, whatever other
                // switches were given.
                if (parser.IsAssigned(cnsHelp))
                {
                    CultureInfo culture = Application.CurrentCulture;
                    string chmFilePath =
                        UiHelper.GetLocalizedFilename(cnsHelpFile, culture, false);
                    string topic = @"CommandLineMaintenance.html";
                    if (!UiHelper.SpawnHelpFileWithTopic(chmFilePath, topic))
                    {
                        // Shows message 1135 with the help file path when the viewer could not be
                        // started.
                        SeagullMessage.Show((SeagullMessage.MsgNum)1135, chmFilePath);
                    }
                    return;
                }
                // Any one of Backup, Restore, Purge or RunMaintenance selects command-line mode;
                // otherwise the dialog is shown.
                if (MaintenanceOptionsPresent(parser))
                {
                    // Returns without logging anything here.
                    if (!MaintenanceHelper.IsRequiredEdition())
                    {
                        return;
                    }
                    string adminGroup = string.Empty;
                    string adminUser = string.Empty;
                    // On failure, logs message 1122 with the current Windows account name and the
                    // group and user reported by the helper.
                    if (!MaintenanceHelper.HasAdministerPermission(out adminGroup, out adminUser))
                    {
                        int msgNumber = 1122;
                        string msgStart = SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber);
                        LogPublisher.Error(msgNumber, msgStart, new object[] {
                                                                        WindowsIdentity.GetCurrent().Name,
                                                                        adminGroup,
                                                                        adminUser });
                        return;
                    }
                    // Runs only after the permission check, so an unprivileged caller with a bad
                    // combination gets the permission error.
                    ValidateOptionCombinations(parser);
                    PerformOperations(parser);
                }
                else
                {
                    Program.ShowDialog(hWnd, parser[cnsLanguage]);
                }
            }
            catch (ArgumentOutOfRangeException x)
            {
                // With no actual value, message 1119 names only the switch. Otherwise message 1120
                // gives both. Example: "/RunMaintenance /Backup:x" throws with ParamName
                // "RunMaintenance" and ActualValue "Backup", giving 1120 with "Backup" and
                // "RunMaintenance".
                if (x.ActualValue == null || string.IsNullOrEmpty(x.ActualValue.ToString()))
                {
                    int msgNumber = 1119;
                    string msgStart = SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber);
                    LogPublisher.Error(msgNumber, msgStart, x.ParamName);
                }
                else
                {
                    int msgNumber = 1120;
                    string msgStart = SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber);
                    LogPublisher.Error(msgNumber, msgStart, x.ActualValue.ToString(), x.ParamName);
                }
            }
            catch (ArgumentException x)
            {
                // Reached only for argument exceptions that aren't the out-of-range kind, because
                // the derived type is caught first.
                LogPublisher.Error(1121, x.ParamName);
            }
            finally
            {
                // Runs on every path, including the early returns above.
                LogPublisher.Flush();
                LogPublisher.Close();
            }
        }

        /// <summary>
        /// Each conflict throws with ParamName set to the governing switch and ActualValue set to
        /// the conflicting one. Backup, Purge and Restore may be combined with each other, but not
        /// with RunMaintenance.
        /// </summary>
        private static void ValidateOptionCombinations(CommandLineParser parser)
        {

            if (parser.IsAssigned(cnsHelp))
            {
                if (parser.IsAssigned(cnsBackup)) throw new ArgumentOutOfRangeException(cnsHelp, cnsBackup, string.Empty);
                if (parser.IsAssigned(cnsRestore)) throw new ArgumentOutOfRangeException(cnsHelp, cnsRestore, string.Empty);
                if (parser.IsAssigned(cnsPurge)) throw new ArgumentOutOfRangeException(cnsHelp, cnsPurge, string.Empty);
                if (parser.IsAssigned(cnsRunMaintenance)) throw new ArgumentOutOfRangeException(cnsHelp, cnsRunMaintenance, string.Empty);
                if (parser.IsAssigned(cnsLog)) throw new ArgumentOutOfRangeException(cnsHelp, cnsLog, string.Empty);
            }
            if (parser.IsAssigned(cnsRunMaintenance))
            {
                if (parser.IsAssigned(cnsBackup)) throw new ArgumentOutOfRangeException(cnsRunMaintenance, cnsBackup, string.Empty);
                if (parser.IsAssigned(cnsRestore)) throw new ArgumentOutOfRangeException(cnsRunMaintenance, cnsRestore, string.Empty);
                if (parser.IsAssigned(cnsPurge)) throw new ArgumentOutOfRangeException(cnsRunMaintenance, cnsPurge, string.Empty);
            }
        }

        /// <summary>
        /// True if at least one of the four maintenance switches was given.
        /// </summary>
        private static bool MaintenanceOptionsPresent(CommandLineParser parser)
        {
            return (parser.IsAssigned(cnsBackup) ||
                parser.IsAssigned(cnsRestore) ||
                parser.IsAssigned(cnsPurge) ||
                parser.IsAssigned(cnsRunMaintenance));
        }

        /// <summary>
        /// Runs backup, then purge, then restore, then the configured plan, and stops at the first
        /// failure after logging 1123 with that switch's name. Example: with "/Backup:p /Purge", a
        /// failed backup logs 1123 with "Backup" and purge is never attempted.
        /// </summary>
        private static void PerformOperations(CommandLineParser parser)
        {
            MaintenanceHelper helper = new MaintenanceHelper();
            // If the connection fails, the method returns without logging anything here.
            if (!helper.ConnectToClientHelper())
            {
                return;
            }
            if (!MaintenanceOperation(helper, parser.Argument(cnsBackup)))
            {
                int msgNumber = 1123;
                string msgStart = SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber);
                LogPublisher.Error(msgNumber, msgStart, cnsBackup);
                return;
            }

            if (!MaintenanceOperation(helper, parser.Argument(cnsPurge)))
            {
                int msgNumber = 1123;
                string msgStart = SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber);
                LogPublisher.Error(msgNumber, msgStart, cnsPurge);
                return;
            }

            if (!MaintenanceOperation(helper, parser.Argument(cnsRestore)))
            {
                int msgNumber = 1123;
                string msgStart = SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber);
                LogPublisher.Error(msgNumber, msgStart, cnsRestore);
                return;
            }

            // Last step, so no return is needed after logging.
            if (!MaintenanceOperation(helper, parser.Argument(cnsRunMaintenance)))
            {
                int msgNumber = 1123;
                string msgStart = SeagullMessage.GetFormat((SeagullMessage.MsgNum)msgNumber);
                LogPublisher.Error(msgNumber, msgStart, cnsRunMaintenance);
            }
        }

        /// <summary>
        /// Returns true for a null or unassigned switch, so PerformOperations can call it for all
        /// four switches unconditionally.
        /// </summary>
        private static bool MaintenanceOperation(MaintenanceHelper helper, CommandLineArg operation)
        {
            if (operation == null || !operation.IsAssigned)
            {
                return true;
            }
            // Stays int.MinValue if ConfiguredName matches no case, and that value is still passed
            // to WaitForPlanToComplete.
            int planResult = int.MinValue;
            switch (operation.ConfiguredName)
            {
                case cnsBackup:
                    // Backup and Restore both take their path from the switch value through
                    // BackupPath, set before the call.
                    helper.BackupPath = operation.Val;
                    planResult = helper.Backup();
                    break;
                case cnsRestore:
                    helper.BackupPath = operation.Val;
                    planResult = helper.Restore();
                    break;
                case cnsPurge:
                    planResult = helper.Purge();
                    break;
                case cnsRunMaintenance:
                    // Runs the plan whose name the helper reports as configured.
                    planResult = helper.RunNow(helper.GetConfiguredPlanName());
                    break;
                default:
                    break;
            }
            // TimeSpan.MaxValue imposes no practical time limit. A false result makes the caller
            // log 1123.
            bool bComplete = helper.WaitForPlanToComplete(planResult, TimeSpan.MaxValue);
            if (!bComplete)
            {
                return false;
            }
            // The status notification is shown only after the plan has completed.
            helper.ShowStatusNotification(planResult, true, null);
            return true;
        }



    }
}
