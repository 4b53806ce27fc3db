using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.DataViewer
{
    /// <summary>The viewer's preferences: the language, which the screens follow; where label images come from; units.</summary>
    public static class GeneralPreferences
    {
        /// <summary>Where the label image pane takes its images: the database, previews the engine generates, or the database and else a preview.</summary>
        public enum LabelImageSources
        {
            FromDatabase,
            GeneratedPreview,
            DatabaseOrGeneratedPreview
        }

        public static LabelImageSources LabelImageSource { get; set; } = LabelImageSources.DatabaseOrGeneratedPreview;

        /// <summary>A length in thousandths of an inch, in millimetres where the region is metric, else in inches.</summary>
        public static string GetUnitString(int units)
        {
            if (RegionInfo.CurrentRegion.IsMetric)
                return (units * 0.0254).ToString("0.00", CultureInfo.CurrentCulture) + " mm";
            return (units / 1000.0).ToString("0.000", CultureInfo.CurrentCulture) + " in";
        }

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
