/*
 * A serializable record of a user's display name, SID and domain.
 */
using System;

namespace PrintStation.Support
{
   [Serializable]
   public class UserAccountInfo
   {
      public String DisplayName
      { get; set; }

      public String SID
      { get; set; }

      public String Domain
      { get; set; }
   }
}
