using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.DataViewer
{
    /// <summary>The viewer's preferences: the language, which the screens follow.</summary>
    public static class GeneralPreferences
    {
        private static CultureInfo m_currentCulture = CultureInfo.CurrentUICulture;

        /// <summary>The language changes: the screens localize themselves.</summary>
        public static event DelegateCulture LanguageChanging;

        public static CultureInfo CurrentCulture
        {
            get { return m_currentCulture; }
            set
            {
                m_currentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                BtStrings.Culture = value;
                LanguageChanging?.Invoke(value);
            }
        }
    }
}
