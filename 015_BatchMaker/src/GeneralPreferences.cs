using System;
using System.Windows.Forms;
using System.Security.Cryptography;

using Seagull.BtSystem.DevExpressUtil;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Localization;
using Seagull.BtSystem.UI;

using System.Resources;
using System.Threading;
using System.Globalization;

using Seagull.BtSystem;

namespace BatchMaker
{
    #region Delegate

    /// <summary>
    /// For the language notifications
    /// </summary>
    /// <param name="culture"></param>
    public delegate void DelegateCulture(CultureInfo culture);

    #endregion

    /// <summary>
    /// Summary description for GeneralPreferences.
    /// </summary>
    public static class GeneralPreferences
    {
        #region static members

        private static CultureInfo m_currentCulture;

        #region Events

        public static event DelegateCulture LanguageChanging;
        public static event DelegateCulture LanguageChanged;
        public static event DelegateCulture BeforeLanguageChanging;

        #endregion

        #endregion static members

        #region Constructor
        static GeneralPreferences()
        {
            // By default, the current culture is the same as the culture installed on the computer
            m_currentCulture = CultureInfo.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = m_currentCulture;  // If not, we could get an exception when loading the message zone

            // Subscribers cannot attach before this constructor finishes, so the events raised
            // while loading reach no one. The setter also writes the language back to the
            // registry.
            LoadFromRegistry();

            // DevExpress Def
            GridLocalizer.Active = new SGridLocalizer();
            Localizer.Active = new SLocalizer();
        }
        #endregion

        #region LoadFromRegistry()
        /// <summary>
        /// Load the preferences from the registry
        /// </summary>
        public static void LoadFromRegistry()
        {
            // A failed read is ignored and the machine culture stays in use.
            try
            {
                CultureInfo theCulture = UiHelper.ReadRegistryLanguagePath();

                // Null means no language was saved.
                if (theCulture != null)
                {
                    CurrentCulture = theCulture;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region CurrentCulture Property

        /// <summary>
        /// Current Language. It's also changing value in the Registry
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get
            {
                return m_currentCulture;
            }
            set
            {
                // Any exception, including one from a handler, silently skips the remaining steps.
                try
                {
                    // Compared by LCID, so setting an equal culture raises no events but still
                    // reapplies it and rewrites the registry. A null value throws here, is
                    // swallowed, and changes nothing.
                    bool LanguageHasChanged = m_currentCulture.LCID != value.LCID;

                    // Call the BeforeLanguageChanging delegate. It gives adopted modes to a class before to really change
                    if (LanguageHasChanged && BeforeLanguageChanging != null)
                        BeforeLanguageChanging(value);

                    // Assigned only after BeforeLanguageChanging, so its handlers still read the
                    // old culture through CurrentCulture.
                    m_currentCulture = value;

                    // Current Thread is usefull
                    Thread.CurrentThread.CurrentUICulture = m_currentCulture;

                    // Localisation BarTender
                    Seagull.BtSystem.BtStringResources.BtStrings.Culture = m_currentCulture;

                    // Localisation .NET
                    Thread.CurrentThread.CurrentCulture = m_currentCulture;
                    // Only the calling thread is switched; other threads keep their cultures.
                    Application.CurrentCulture = m_currentCulture;
                
                    // Persistence of the current language
                    UiHelper.WriteRegistryLanguagePath(m_currentCulture);

                    // Call the LanguageChanging delegate
                    if (LanguageHasChanged && LanguageChanging != null)
                        LanguageChanging(m_currentCulture );

                    // Call the LanguageChanged delegate
                    if (LanguageHasChanged && LanguageChanged != null)
                        LanguageChanged(m_currentCulture);
                }
                catch (Exception) {}
            }
        }
        #endregion CurrentCulture Property
    }
}
