using System;
using Seagull.Repository;

namespace PrintStation.DocumentLibrary.Utils
{
    public static class RepositoryHelper
    {
        /// <summary>When the file was last written, in local time: from the disk, or from the library server; null when unknown.</summary>
        public static DateTime? GetLastModifiedTime(RepositoryFile file)
        {
            if (file.FileInfo.ContainsKey("LastWriteTimeUtc"))
            {
                return file.FileInfo.GetPropertyValue<DateTime>("LastWriteTimeUtc").ToLocalTime();
            }
            if (file.FileInfo.ContainsKey("ModifiedTime"))
            {
                return file.FileInfo.GetPropertyValue<DateTime>("ModifiedTime");
            }
            return null;
        }
    }
}
