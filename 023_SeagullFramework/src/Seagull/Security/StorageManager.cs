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

        /// <summary>
        /// Stores the document where its SecurityStorage says. Local (and security off): the local
        /// file. File: the whole document into the shared file, and its cache; the local file then
        /// keeps its own accounts and takes the security and storage settings only. Database: the
        /// system database keeps no settings here, so the document goes into the local file.
        /// Throws when a file cannot be written.
        /// </summary>
        public static void Save(SecurityXmlDoc doc)
        {
            if (doc.SecurityStorage.Method != "File")
            {
                doc.Save(LocalFile);
                return;
            }

            doc.Save(doc.SecurityStorage.FileName);
            doc.Save(CacheFile);
            SecurityXmlDoc local;
            try
            {
                local = GetSecurityXmlDocument();
            }
            catch (Exception)
            {
                local = new SecurityXmlDoc();
            }
            local.Security.SecurityEnabled = doc.Security.SecurityEnabled;
            local.SecurityStorage.Method = doc.SecurityStorage.Method;
            local.SecurityStorage.FileName = doc.SecurityStorage.FileName;
            local.SecurityStorage.ErrorHandling = doc.SecurityStorage.ErrorHandling;
            local.Save(LocalFile);
        }

        /// <summary>
        /// Lets the programs of every user rewrite the cache of the shared file: only a read-only
        /// flag can stand in their way here, so it is cleared.
        /// </summary>
        public static void ResetCacheFilePermissions()
        {
            if (File.Exists(CacheFile))
            {
                File.SetAttributes(CacheFile, FileAttributes.Normal);
            }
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
