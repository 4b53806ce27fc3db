using System.IO;

namespace Commander.Managed
{
    /// <summary>
    /// File name helpers for saving without overwriting.
    /// </summary>
    class Support
    {
        /// <summary>
        /// Tries fileName, then name(1), name(2)… in the same directory. For example,
        /// "C:\logs\run.txt" becomes "C:\logs\run(1).txt". fileName receives the chosen name. The
        /// caller owns the returned stream, which is null when bOpen is false.
        /// </summary>
        public static System.IO.FileStream  FindAvailableFile(ref string fileName, bool bOpen)
        {
            int cnt         = 0;
            bool bAvailable = false;
            string strName  = fileName;
            string shortName= Path.GetFileNameWithoutExtension(fileName);
            string extension= Path.GetExtension(fileName);
            FileStream file = null;

            if (!Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                // Does not exists the directory to where we want to save the file. Avoid going to Infinite loop
                throw (new System.Exception()); 
            }

            do 
            {
                if (!File.Exists(strName))
                {
                    bAvailable = true;
                    if (bOpen)
                    {
                        // Try to create it
                        try
                        {
                            // CreateNew fails if the file appeared after the Exists check, so the
                            // loop moves on to the next number.
                            file = new FileStream(strName, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                            bAvailable = file.CanWrite;
                        }
                        // if cannot be open because the file now exists, I consider that the file is not available. 
                        // Then I buil a new one and repeat the process
                        catch (System.Exception)
                        {
                            if (!File.Exists(strName))
                                throw;
                            bAvailable = false;
                        }
                    }
                }
                if (!bAvailable)
                {
                    cnt++;
                    strName = Path.GetDirectoryName(fileName) + "\\" + shortName + "(" + cnt + ")" + extension;
                }
            } while (!bAvailable);

            fileName = strName;
            return (file);
        }

        /// <summary>
        /// Only checks existence. The name is not reserved, so it may be taken before use.
        /// </summary>
        public static string FindAvailableFile(string fileName)
        {
            Support.FindAvailableFile(ref fileName, false);
            return (fileName);
        }
    }
}
