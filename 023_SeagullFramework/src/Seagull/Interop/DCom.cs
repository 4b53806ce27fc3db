using Microsoft.Win32;

namespace Seagull.Interop
{
    /// <summary>DCOM registration of a program (HKEY_CLASSES_ROOT\AppID).</summary>
    public static class DCom
    {
        /// <summary>Registers the program under the AppID; bLocalService names it as the service that hosts it.</summary>
        public static void RegisterApplication(string exeName, string appName, string appId, bool bLocalService)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"AppID\" + appId))
            {
                key.SetValue(string.Empty, appName);
                if (bLocalService)
                    key.SetValue("LocalService", appName);
            }
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"AppID\" + exeName))
                key.SetValue("AppID", appId);
        }

        public static void UnregisterApplication(string exeName, string appId)
        {
            Registry.ClassesRoot.DeleteSubKeyTree(@"AppID\" + appId, false);
            Registry.ClassesRoot.DeleteSubKeyTree(@"AppID\" + exeName, false);
        }
    }
}
