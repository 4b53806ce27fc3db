using Seagull.BtSystem;
using Seagull.BtSystem.Support;

namespace Seagull.Security.Configuration
{
   /// <summary>
   /// Which optional features of the console the licence allows. The licence is the label
   /// engine's (BarTenderLicensingRegistryInfo, a stand-in here that answers "not licensed": no
   /// edition, trial over), so no feature is licensed and the console runs as an expired trial.
   /// </summary>
   internal static class Licensing
   {
      public enum SecurityFeature
      {
         Logging,
         DigitalSignatures,
         Encryption
      }

      /// <summary>Every feature needs the Enterprise edition outside an expired trial.</summary>
      public static bool IsFeatureLicensed(SecurityFeature feature)
      {
         BarTenderLicensingRegistryInfo.Refresh();
         return BarTenderLicensingRegistryInfo.Edition == BtEdition.Enterprise && !BarTenderLicensingRegistryInfo.IsExpiredTrial();
      }

      /// <summary>A trial that has not been activated: the console asks for activation.</summary>
      public static bool IsTrial
      {
         get { return BarTenderLicensingRegistryInfo.IsExpiredTrial(); }
      }
   }
}
