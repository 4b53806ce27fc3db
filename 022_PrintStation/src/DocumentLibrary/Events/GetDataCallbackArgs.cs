/*
 * Carries the outcome of an asynchronous site-data fetch: the loaded SiteData or the Exception.
 */
using System;

namespace PrintStation.DocumentLibrary.Events
{
   public class GetDataCallbackArgs
   {
      public SiteData SiteData
      {
         get;
         set;
      }

      public Exception Exception
      {
         get;
         set;
      }
   }
}
