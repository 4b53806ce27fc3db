using System.IO;

namespace Seagull.Framework
{
    public static class TempFile
    {
        /// <summary>A new, unused file name in the temporary folder; the file is not created.</summary>
        public static string GetRandomTempFileName()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }
    }
}
