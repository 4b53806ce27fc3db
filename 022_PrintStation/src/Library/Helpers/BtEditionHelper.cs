using Seagull.BtSystem;
using Seagull.BtSystem.Support;

namespace PrintStation.Library.Helpers
{
    public static class BtEditionHelper
    {
        /// <summary>Whether the licensed edition is that one (orBetter: or a higher one).</summary>
        public static bool IsBtEdition(BtEdition edition, bool orBetter)
        {
            BtEdition licensed = BarTenderLicensingRegistryInfo.Edition;
            return orBetter ? licensed >= edition : licensed == edition;
        }
    }
}
