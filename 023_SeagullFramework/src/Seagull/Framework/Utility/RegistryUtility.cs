using Microsoft.Win32;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// Opens the suite's registry keys. A sub-key may start with a root: "UserRoot:" is the current
    /// user's hive, "MachineRoot:" the machine's; without one the current user's is used.
    /// </summary>
    public static class RegistryUtility
    {
        public static RegistryKey OpenKeyReadOnly(string path, string subKey)
        {
            RegistryKey root;
            string name = Resolve(path, subKey, out root);
            return root.OpenSubKey(name, false);
        }

        public static RegistryKey CreateKey(string path, string subKey)
        {
            RegistryKey root;
            string name = Resolve(path, subKey, out root);
            return root.CreateSubKey(name);
        }

        private static string Resolve(string path, string subKey, out RegistryKey root)
        {
            root = Registry.CurrentUser;
            if (subKey.StartsWith("MachineRoot:"))
            {
                root = Registry.LocalMachine;
            }
            int colon = subKey.IndexOf(':');
            subKey = subKey.Substring(colon + 1);
            return string.IsNullOrEmpty(subKey) ? path : path + "\\" + subKey;
        }
    }
}
