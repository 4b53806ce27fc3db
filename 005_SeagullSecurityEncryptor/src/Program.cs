using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.BarTender.Print;
using Seagull.Framework.Utility;
using Seagull.BarTender.PrintServer;

namespace Seagull.Security.Encryptor
{
    //---------------------------------------------------------------------------
    // class Program
    //
    //  Main entry point for encryptor.
    //---------------------------------------------------------------------------
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            CultureSupport.UpdateCurrentUICulture();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new EncryptionForm());
            // Closing the form does not end the engines. Main polls once a second until Stop
            // clears IsRunning, keeping the process alive meanwhile.
            while(EncryptionManager.Instance.IsRunning)
            {
                System.Threading.Thread.Sleep(1000);
            }

        }

        //-----------------------------------------------------------------------
        // function GetRegistryString
        //
        //  Opens the specified value key and tries to read the specified
        //  string as a keyValue. If anything fails, this function returns
        //  the default value.
        //-----------------------------------------------------------------------
        private static string GetRegistryString(RegistryKey key, string name, string defaultValue)
        {
            // Check that we have a valid registry key
            if(key != null)
            {
                // A missing value yields defaultValue. A value stored as a non-string type also
                // falls through to defaultValue.
                object valueKey = key.GetValue(name, defaultValue);
                if(valueKey is System.String)
                {
                    // Looks okay.
                    return valueKey as string;
                }
            }
            return defaultValue;
        }

    }
}
