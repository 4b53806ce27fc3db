/*
 * Runs the startup sequence. It sets the thread principal and culture. It re-registers the print
 * engine when the executable's directory differs from the one recorded in the registry. It then
 * checks edition, trial expiry and run permission in that order, shutting down at the first
 * failure. Only after all three checks pass does it show the optional splash screen and the main
 * window, which receives the same settings object created at the top. On exit it releases the
 * shared task manager singleton.
 */
namespace PrintStation {
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Security;

    using Microsoft.Win32;

    using Seagull.BarTender.Print;
    using Seagull.BarTender.PrintServer;
    using Seagull.BtSystem;
    using Seagull.BtSystem.Support;
    using Seagull.BtSystem.UI;
    using Seagull.Framework.Configuration;
    using Seagull.Framework.Threading;
    using Seagull.Framework.Utility;
    using Seagull.Framework.About;
    using Seagull.Repository;

    using PrintStation.Support;
    using PrintStation.Properties;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {

        private void ApplicationStartup(object sender, StartupEventArgs args) {
            // Makes Thread.CurrentPrincipal on this domain's threads a WindowsPrincipal for the
            // logged-on user. It is set first so that any role check made later during startup
            // sees the Windows identity rather than an unauthenticated principal.
            AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
            
            //Let the settings class do some initialization work first
            //This sets ups the default values if the application has never ran
            AppData appData = new AppData();

            //This will be used for SeaUi functions (MessageBox, and About screen)
            UiHelper.AppName = "Print Station";
            // Both the formatting culture and the UI culture are set from the same value before
            // any resource string is read, so the splash titles and later windows get their text
            // for that culture.
            CultureInfo ci = CultureSupport.CurrentCulture;

            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            #region Register Engine App if file path changes
            bool register = false;
            // The running executable's directory is compared with the one recorded in the
            // registry. When the key or the value is missing, or the value is not a string, the
            // comparison fails and registration runs.
            string myAssemblyDir = Path.GetDirectory(Assembly.GetEntryAssembly().Location);
            using (RegistryKey key =
                Registry.LocalMachine.OpenSubKey(@"Software\Seagull Scientific\BarTender")) {
                string regDir = key == null ? "" : key.GetValue("Last Execution Directory", "") as string;
                register = myAssemblyDir != regDir;
            }
            if (register) {
                //REGISTER ENGINE
                try {
                    // Runs the engine executable from the same directory with /register and blocks
                    // startup until it exits. Any exception from starting or waiting is swallowed,
                    // so startup carries on either way.
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = myAssemblyDir + "\\bartend.EXE";
                    info.Arguments = "/register";
                    Process process = Process.Start(info);
                    process.WaitForExit();
                }
                catch (Exception) {
                }
            }
            #endregion

            //Get licensing, including Trial Expiration
            BarTenderLicensingRegistryInfo.Refresh();

            //Validate that this install is at least the Basic Edition
            if (!BarTenderLicensingRegistryInfo.IsBasicOrBetter()) {
                SeagullMessage.Show(SeagullMessage.MsgNum.m1067, 
                                            BarTenderLicensingRegistryInfo.EditionString, 
                                            "Print Station", 
                                            BarTenderLicensingRegistryInfo.GetEditionString(BtEdition.Basic));

                // Shutdown does not end this handler, so the return is what keeps it from going on
                // to show the main window; the same holds for the two checks below.
                Application.Current.Shutdown();
                return;
            }

            //Validate that this install is not expired.
            if (BarTenderLicensingRegistryInfo.IsExpiredTrial()) {
                SeagullMessage.Show(SeagullMessage.MsgNum.m1066, 
                                            "Print Station", 
                                            BarTenderLicensingRegistryInfo.GetEditionString(BtEdition.Basic));

                Application.Current.Shutdown();
                return;
            }

            //Validate that this install has permission to run
            if (!SecuritySupport.HasRunPermission()) {
                Application.Current.Shutdown();
                return;
            }

            //Show the Splash screen for a little while
            if (appData.ShowSplash) {
                Splash.Instance.Title = PrintStation.Properties.Resources.Control_MainWindowTitle;
                Splash.Instance.SubTitle = PrintStation.Properties.Resources.Control_AboutSubTitle;

                Splash.Instance.Culture = Thread.CurrentThread.CurrentCulture;
                Splash.Instance.CollectData();
                Splash.Instance.TopMost = true;
                Splash.Instance.Show();

            }

            Main w = new Main(appData);
            w.Show();

            SecuritySupport.Cleanup();
        }

        private void ApplicationExit(object sender, ExitEventArgs e) {
            TaskManagerSingleton.DeleteInstance();
        }
    }
}
