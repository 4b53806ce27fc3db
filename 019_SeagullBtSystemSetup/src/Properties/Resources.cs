/*
 * Gives typed access to the setup program's resources. Each property looks up its key through one
 * shared ResourceManager, which is created on first use, in the culture held by Culture. Nothing
 * is cached per key, so every read goes back to the manager and follows any change of Culture or
 * of the thread's UI culture at once.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Seagull.BtSystem.Setup.Properties
{
    /// <summary>The setup program's texts and images (Resources.resx).</summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read.
        /// </summary>
        private static ResourceManager m_manager;

        /// <summary>
        /// The manager is created once and reused by every lookup; the culture is passed on each
        /// call, not stored in the manager.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            // The base name must match the name of the resources embedded in this assembly;
            // otherwise lookups throw MissingManifestResourceException instead of returning text.
            get { return m_manager ?? (m_manager = new ResourceManager("Seagull.BtSystem.Setup.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// When left null, lookups use the current thread's UI culture, which Program.ShowDialog
        /// sets from its language argument.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// A key that is absent from the resources gives null rather than an exception.
        /// </summary>
        private static string Get(string name) { return ResourceManager.GetString(name, Culture); }

        /// <summary>
        /// GetObject returns the stored object, which is cast to Bitmap; a missing entry gives
        /// null.
        /// </summary>
        internal static Bitmap Progress { get { return (Bitmap)ResourceManager.GetObject("Progress", Culture); } }
        /// <summary>
        /// Each key is the property's own name written as a literal, and the two are kept in step
        /// by hand: renaming the entry in Resources.resx without changing the literal makes the
        /// property return null.
        /// </summary>
        internal static string IDS_DBSETUP_APP_MESSAGES { get { return Get("IDS_DBSETUP_APP_MESSAGES"); } }
        internal static string IDS_DBSETUP_BTDOCS { get { return Get("IDS_DBSETUP_BTDOCS"); } }
        internal static string IDS_DBSETUP_DBFILESIZE { get { return Get("IDS_DBSETUP_DBFILESIZE"); } }
        internal static string IDS_DBSETUP_FILES { get { return Get("IDS_DBSETUP_FILES"); } }
        internal static string IDS_DBSETUP_GLOBAL_DATA { get { return Get("IDS_DBSETUP_GLOBAL_DATA"); } }
        internal static string IDS_DBSETUP_IMAGES { get { return Get("IDS_DBSETUP_IMAGES"); } }
        internal static string IDS_DBSETUP_LIBRARIAN { get { return Get("IDS_DBSETUP_LIBRARIAN"); } }
        internal static string IDS_DBSETUP_MAESTRO { get { return Get("IDS_DBSETUP_MAESTRO"); } }
        internal static string IDS_DBSETUP_PJ_INFO { get { return Get("IDS_DBSETUP_PJ_INFO"); } }
        internal static string IDS_DBSETUP_RESERVED { get { return Get("IDS_DBSETUP_RESERVED"); } }
        internal static string IDS_DBSETUP_TABLES { get { return Get("IDS_DBSETUP_TABLES"); } }
        internal static string IDS_DBSETUP_TEMPLATES { get { return Get("IDS_DBSETUP_TEMPLATES"); } }
        internal static string IDS_DBSETUP_TRANSLOGSIZE { get { return Get("IDS_DBSETUP_TRANSLOGSIZE"); } }
        internal static string IDS_DBSETUP_USED { get { return Get("IDS_DBSETUP_USED"); } }
        internal static string IDS_DBSETUP_SELECTBACKUP { get { return Get("IDS_DBSETUP_SELECTBACKUP"); } }
        internal static string IDS_DBSETUP_SELECTRESTORE { get { return Get("IDS_DBSETUP_SELECTRESTORE"); } }
        // The pages and dialogs added to the part: DatabaseControl, ServiceControl, MaintenanceSetupForm, DatabaseFileForm.
        internal static string IDS_DBSETUP_SERVER { get { return Get("IDS_DBSETUP_SERVER"); } }
        internal static string IDS_DBSETUP_DATABASE { get { return Get("IDS_DBSETUP_DATABASE"); } }
        internal static string IDS_DBSETUP_VERSION { get { return Get("IDS_DBSETUP_VERSION"); } }
        internal static string IDS_DBSETUP_CONNECTION { get { return Get("IDS_DBSETUP_CONNECTION"); } }
        internal static string IDS_DBSETUP_CONNECTED { get { return Get("IDS_DBSETUP_CONNECTED"); } }
        internal static string IDS_DBSETUP_NOT_CONNECTED { get { return Get("IDS_DBSETUP_NOT_CONNECTED"); } }
        internal static string IDS_DBSETUP_NOT_SETUP { get { return Get("IDS_DBSETUP_NOT_SETUP"); } }
        internal static string IDS_DBSETUP_RUN_WIZARD { get { return Get("IDS_DBSETUP_RUN_WIZARD"); } }
        /// <summary>
        /// IDS_DBSETUP_SERVICE_NAME, IDS_DBSETUP_VERSION, IDS_DBSETUP_SERVICE_STATUS and
        /// IDS_DBSETUP_SERVICE_ACCOUNT are the prompts of ServiceControl's rows, in that order.
        /// </summary>
        internal static string IDS_DBSETUP_SERVICE_NAME { get { return Get("IDS_DBSETUP_SERVICE_NAME"); } }
        internal static string IDS_DBSETUP_SERVICE_STATUS { get { return Get("IDS_DBSETUP_SERVICE_STATUS"); } }
        internal static string IDS_DBSETUP_SERVICE_ACCOUNT { get { return Get("IDS_DBSETUP_SERVICE_ACCOUNT"); } }
        /// <summary>
        /// ServiceControl shows RUNNING only for ServiceStatus.Running and shows STOPPED for any
        /// other status.
        /// </summary>
        internal static string IDS_DBSETUP_RUNNING { get { return Get("IDS_DBSETUP_RUNNING"); } }
        internal static string IDS_DBSETUP_STOPPED { get { return Get("IDS_DBSETUP_STOPPED"); } }
        /// <summary>
        /// The plan dialog's title, followed by its row prompts in the order MaintenanceSetupForm
        /// adds the rows.
        /// </summary>
        internal static string IDS_DBSETUP_PLAN_TITLE { get { return Get("IDS_DBSETUP_PLAN_TITLE"); } }
        internal static string IDS_DBSETUP_PLAN_NAME { get { return Get("IDS_DBSETUP_PLAN_NAME"); } }
        internal static string IDS_DBSETUP_PLAN_TYPE { get { return Get("IDS_DBSETUP_PLAN_TYPE"); } }
        internal static string IDS_DBSETUP_PLAN_RECURRENCE { get { return Get("IDS_DBSETUP_PLAN_RECURRENCE"); } }
        internal static string IDS_DBSETUP_PLAN_DAY { get { return Get("IDS_DBSETUP_PLAN_DAY"); } }
        internal static string IDS_DBSETUP_PLAN_TIME { get { return Get("IDS_DBSETUP_PLAN_TIME"); } }
        internal static string IDS_DBSETUP_PLAN_BACKUP { get { return Get("IDS_DBSETUP_PLAN_BACKUP"); } }
        internal static string IDS_DBSETUP_PLAN_PURGE { get { return Get("IDS_DBSETUP_PLAN_PURGE"); } }
        internal static string IDS_DBSETUP_FILE_ON_SERVER { get { return Get("IDS_DBSETUP_FILE_ON_SERVER"); } }
        /// <summary>
        /// Captions of MaintenanceSetupForm's OK and Cancel buttons.
        /// </summary>
        internal static string IDS_DBSETUP_OK { get { return Get("IDS_DBSETUP_OK"); } }
        internal static string IDS_DBSETUP_CANCEL { get { return Get("IDS_DBSETUP_CANCEL"); } }
    }
}
