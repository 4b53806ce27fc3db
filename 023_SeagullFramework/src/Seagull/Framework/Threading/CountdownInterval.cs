using System;
using System.Diagnostics;

namespace Seagull.Framework.Threading
{
    /// <summary>
    /// A span of time counted down from its last start. Expired is true once Interval has passed
    /// (at once for a zero interval); it then starts counting again by itself, unless ManualReset is
    /// set, in which case it stays expired until Reset.
    /// </summary>
    public class CountdownInterval
    {
        private readonly Stopwatch m_watch = Stopwatch.StartNew();

        public CountdownInterval(TimeSpan interval)
        {
            Interval = interval;
        }

        public static CountdownInterval FromMilliseconds(double milliseconds)
        {
            return new CountdownInterval(TimeSpan.FromMilliseconds(milliseconds));
        }

        public static CountdownInterval FromSeconds(double seconds)
        {
            return new CountdownInterval(TimeSpan.FromSeconds(seconds));
        }

        public TimeSpan Interval { get; set; }

        public bool ManualReset { get; set; }

        public bool Expired
        {
            get
            {
                if (m_watch.Elapsed < Interval)
                    return false;
                if (!ManualReset)
                    Reset();
                return true;
            }
        }

        public void Reset()
        {
            m_watch.Restart();
        }
    }
}
