using System.IO;

namespace PrintStation.Support
{
    public static class SystemSupport
    {
        /// <summary>Whether this user may write the file (it exists and opens for writing).</summary>
        public static bool CanSave(string fileName)
        {
            try
            {
                using (File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
