using System.Configuration;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// The suite's run-time settings, read from the program's configuration file (appSettings).
    /// </summary>
    public partial class Settings
    {
        private static readonly Settings m_current = new Settings();

        public static Settings CurrentSettings { get { return m_current; } }

        /// <summary>
        /// Seconds a database command may run: appSettings "DbCommandTimeout", 30 when absent.
        /// </summary>
        public int DbCommandTimeout
        {
            get
            {
                int seconds;
                return int.TryParse(ConfigurationManager.AppSettings["DbCommandTimeout"], out seconds) ? seconds : 30;
            }
        }
    }
}
