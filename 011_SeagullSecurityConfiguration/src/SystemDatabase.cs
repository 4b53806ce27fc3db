using System;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;

namespace Seagull.Security.Configuration
{
   /// <summary>
   /// The suite's system database as the console sees it: through the data service on this
   /// machine, which knows its connection. The database's schema has no place for security
   /// settings, so it never holds any: database storage keeps them in the local file.
   /// </summary>
   internal static class SystemDatabase
   {
      private static ServiceClientHelper _client;

      /// <summary>Asks the data service again whether a system database is set up.</summary>
      public static void Refresh()
      {
         try
         {
            ServiceClientHelper client = new ServiceClientHelper();
            _client = client.Connect() && !string.IsNullOrEmpty(client.ConnectionStr) ? client : null;
         }
         catch (Exception)
         {
            _client = null;
         }
      }

      /// <summary>Whether the data service runs with a system database (as of the last Refresh).</summary>
      public static bool Configured
      {
         get { return _client != null; }
      }

      public static bool HasSettings
      {
         get { return false; }
      }

      /// <summary>Runs the system database wizard over the window and waits for it; says why when it cannot start.</summary>
      public static void RunDatabaseSetup(IntPtr owner, string culture)
      {
         try
         {
            SeagullAppManager.RunDatabaseWizard(new string[] { "/ParentHWND=" + owner.ToInt64(), "/Language=" + culture });
         }
         catch (Exception ex)
         {
            SecurityMessage.Show(SecurityMessage.MsgNum.AccessDenied, ex.Message);
         }
         finally
         {
            Refresh();
         }
      }

      public static bool CanConnect(out string error)
      {
         bool empty;
         error = null;
         if (_client != null && _client.TestDbAccess(_client.ConnectionStr, out empty))
         {
            return true;
         }
         error = "The system database cannot be reached.";
         return false;
      }

      public static SecurityXmlDoc GetSecurityXmlDocument(out string error)
      {
         error = "The system database holds no security settings.";
         return null;
      }
   }
}
