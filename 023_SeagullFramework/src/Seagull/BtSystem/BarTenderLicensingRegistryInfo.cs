namespace Seagull.BtSystem
{
    /// <summary>
    /// The edition and trial state that the label engine's licensing leaves for the suite. That
    /// licensing does not exist on this machine, so nothing is licensed: no edition, and the trial
    /// counts as over. The checks that use it stay in force.
    /// </summary>
    public static class BarTenderLicensingRegistryInfo
    {
        private static bool m_bLicensed;

        /// <summary>Reads the licence state again; without the engine's licensing there is none.</summary>
        public static void Refresh()
        {
            m_bLicensed = false;
        }

        /// <summary>The licensed edition: none without the engine's licensing.</summary>
        public static Support.BtEdition Edition
        {
            get { return Support.BtEdition.None; }
        }

        public static bool IsPro()
        {
            return m_bLicensed;
        }

        public static bool IsExpiredTrial()
        {
            return !m_bLicensed;
        }

        /// <summary>Whether the licensed edition is Basic or a higher one.</summary>
        public static bool IsBasicOrBetter()
        {
            return Edition >= Support.BtEdition.Basic;
        }

        /// <summary>The licensed edition's name.</summary>
        public static string EditionString
        {
            get { return GetEditionString(Edition); }
        }

        public static string GetEditionString(Support.BtEdition edition)
        {
            return edition == Support.BtEdition.None ? "no edition" : edition + " Edition";
        }
    }
}
