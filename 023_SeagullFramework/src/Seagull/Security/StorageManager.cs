using System;
using System.IO;

namespace Seagull.Security
{
    /// <summary>
    /// Where the security settings document (SecurityXmlDoc) is kept on this machine.
    /// </summary>
    public static class StorageManager
    {
        private static string _localFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Seagull Scientific", "Security Center", "SecuritySettings.xml");

        /// <summary>The machine's own settings document.</summary>
        public static string LocalFile
        {
            get { return _localFile; }
        }

        /// <summary>Copy of the shared settings file as last read, used when that file cannot be read.</summary>
        internal static string CacheFile
        {
            get { return Path.Combine(Path.GetDirectoryName(LocalFile), "SecurityCache.xml"); }
        }

        /// <summary>
        /// The local document; with no local file yet, a new one (security off, local storage).
        /// Throws when the file cannot be read or is not a settings document.
        /// </summary>
        public static SecurityXmlDoc GetSecurityXmlDocument()
        {
            return File.Exists(LocalFile) ? SecurityXmlDoc.Load(LocalFile) : new SecurityXmlDoc();
        }

        /// <summary>The document in the file, or null with the reason when it cannot be read.</summary>
        public static SecurityXmlDoc GetSecurityXmlFile(string fileName, out string error)
        {
            try
            {
                error = null;
                return SecurityXmlDoc.Load(fileName);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }
    }
}
