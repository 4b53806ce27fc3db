using System.Globalization;
using System.Threading;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// The culture the suite's programs show their texts in.
    /// </summary>
    public static class CultureSupport
    {
        /// <summary>
        /// The user's culture (regional settings), which the programs' texts follow.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return Thread.CurrentThread.CurrentCulture; }
        }

        /// <summary>
        /// Makes the current thread look up its texts (resources) in CurrentCulture. Call it before
        /// the first window is made.
        /// </summary>
        public static void UpdateCurrentUICulture()
        {
            Thread.CurrentThread.CurrentUICulture = CurrentCulture;
        }
    }
}
