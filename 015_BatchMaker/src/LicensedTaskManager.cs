using System;
using System.Windows.Forms;
using System.IO;
using Seagull.Interop;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BtSystem.UI;

namespace BatchMaker
{
	/// <summary>
	/// Summary description for LicensedTaskManager.
	/// </summary>
	class LicensedTaskManager : SeagullProxy
	{
		public LicensedTaskManager()
		{
		}

		/// <summary>
		/// Property to return the task manager
		/// </summary>
		public TaskManager TaskManager
		{
			get
			{
				return base.TaskManager;
			}
		}

		/// <summary>
		/// Allows the caller to specify the thing for the engine to make dialogs modal to.
		/// </summary>
		public System.IntPtr ParentWindow { get; set; }

		/// <summary>
		/// Start() method, which passes license key strings for BatchMaker to
		/// the base class.
		/// </summary>
		public void Start()
		{
			string someBytes = this.Internal;

			LicenseKeyManaged cryptoLicenseKey = new LicenseKeyManaged();
			string decryptKey = "<license-decrypt-key>";
			string encryptKey = "<license-encrypt-key>";

			// The key string from Internal is read under one key and written under the other;
			// GetKeyString passes the result on to base.Start, so these two calls must run first
			// and in this order.
			cryptoLicenseKey.DecryptFromString(someBytes, encryptKey);
			cryptoLicenseKey.EncryptToString(decryptKey);

			Seagull.BarTender.Print.EngineSettings engineSettings = new EngineSettings();
			engineSettings.ParentWindow = this.ParentWindow;

			// CRITICAL:  DO NOT MODIFY THE START PARAMETERS
			base.Start(1, "<start-key-1>", "<start-key-2>",
			   cryptoLicenseKey.GetKeyString(), engineSettings);
		}
	}

    /// <summary>
    /// This class provides various static helper methods involved in 
    /// interacting with the help manager.
    /// </summary>
    public static class Help
    {
        private const string HelpFileName = "Help\\BatchMaker.chm";
        private static string m_helpFilePath;

        static Help()
        {
            // The path is built from the entry executable's folder, not the working directory.
            m_helpFilePath = Path.GetDirectoryName(global::System.Reflection.Assembly.GetEntryAssembly().Location);
            m_helpFilePath += "\\" + HelpFileName;
        }

        public static string HelpFilePath
        {
            get
            {
                return m_helpFilePath;
            }
        }

        public static void ShowHelp(Form form)
        {
            // Unlike the topic overload, failures here are not caught and reach the caller.
            System.Windows.Forms.Help.ShowHelp(form, HelpFilePath);
        }

        public static void ShowHelp(Form form, string topic)
        {
            try
            {
                System.Windows.Forms.Help.ShowHelp(form, HelpFilePath, topic);
            }
            catch
            {
                // Any failure to open help, whatever the cause, ends in this one message, which
                // names the path that was tried.
                SeagullMessage.Show(SeagullMessage.MsgNum.IDS_UNABLE_TO_SHOW_HELP,
                    new string[] { HelpFilePath });
            }
        }
        
        /// <summary>
        /// Gets the short path from a long one. This is important for avoiding
        /// issues with any spaces that might normally occur in a path in a directory
        /// name, as this path might be passed along as command line argument to the
        /// help request handler.
        /// </summary>
        /// <param name="path">In, long path</param>
        /// <param name="shortPath">Out, short path</param>
        /// <param name="shortPathLength">Length of the shortPath buffer</param>
        /// <returns>Non-zero on success; 0 on failure</returns>
        [System.Runtime.InteropServices.DllImport("kernel32.dll",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetShortPathName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string path,
                                                  [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] System.Text.StringBuilder shortPath,
                                                  int shortPathLength);
    }
}
