/*
 * Runs the program either as the Windows service or, when given /install or /uninstall, as its own
 * installer. Main picks the mode from the arguments. Install and uninstall first pass through the
 * elevation wrapper, which may relaunch the exe elevated with the same arguments and leave the
 * work to that child. Otherwise they fall to the transacted installer, which runs ServiceInstaller
 * with the command-line arguments as its context. With no arguments the service class is handed to
 * the service control manager, and failures are only traced.
 */
using System;
using System.Configuration.Install;
using System.Collections;
using System.Reflection;
using System.ServiceProcess;
using System.Diagnostics;

using Seagull.Framework.OS;
using Seagull.Framework.Utility;

namespace Seagull.BtSystem
{
    static class Program
    {
        private enum RunMode
        {
            Service,
            Install,
            Uninstall
        }

        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                RunMode runMode = RunMode.Service;
                bool runningAsAdmin = false;
                foreach (string s in args)
                {
                    // /uninstall wins over /install in any order, because /install only applies
                    // while the mode is still Service. Arguments matching no switch, such as
                    // /username=..., are left for the installer context.
                    if (s.EqualInvariantCultureIgnoreCase("/install") && runMode == RunMode.Service)
                        runMode = RunMode.Install;
                    else if (s.EqualInvariantCultureIgnoreCase("/uninstall"))
                        runMode = RunMode.Uninstall;
                    else if (s.EqualInvariantCultureIgnoreCase("/elevated"))
                        runningAsAdmin = true;
                }
                // Arguments without /install or /uninstall end the program here without running
                // the service.
                if (runMode != RunMode.Service)
                {
                    DoInstall(runMode, args, runningAsAdmin);
                    return;
                }
            }
            else
            {
                try
                {
                    // Registered before the service runs so that unhandled exceptions on its
                    // threads are traced too.
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                    ServiceBase[] ServicesToRun = new ServiceBase[] { new Service() };
                    ServiceBase.Run(ServicesToRun);
                }
                catch (System.Exception exception)
                {
                    Trace.TraceError("An Unexpected Exception Occurred: {0}", exception.Message);
                }
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The exception object is formatted whole, so the trace carries its type and stack,
            // not just the message.
            Trace.TraceError("Unhandled AppDomain Exception Occurred: {0}", e.ExceptionObject);
        }

        /// <summary>
        /// The /assemblypath=&lt;exe location&gt; argument is appended, so {"/install",
        /// "/username=x"} becomes three entries. InstallContext turns each /key=value into
        /// Context.Parameters, where the service installer reads the username, password and service
        /// binary path.
        /// </summary>
        static void DoInstall(RunMode runMode, string[] args)
        {
            TransactedInstaller transactedInstaller = new TransactedInstaller();

            ServiceInstaller serviceInstaller = new ServiceInstaller();
            transactedInstaller.Installers.Add(serviceInstaller);

            //create modified args to include the path to the exe file
            string assemblyArg = String.Format("/assemblypath={0}", Assembly.GetExecutingAssembly().Location);
            string[] realArgs = new string[args.Length + 1];
            args.CopyTo(realArgs, 0);
            realArgs[realArgs.Length - 1] = assemblyArg;

            transactedInstaller.Context = new System.Configuration.Install.InstallContext("", realArgs);

            try
            {
                if (runMode == RunMode.Install)
                {
                    transactedInstaller.Install(new Hashtable());
                }
                else
                {
                    transactedInstaller.Uninstall(null);
                }
            }
            catch (System.Exception ex)
            {
                // Only errors wrapping an inner exception reach the console; any other failure
                // ends the run without output.
                if (ex.InnerException != null)
                {
                    Console.WriteLine(string.Format(Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR_MESSAGE, ex.InnerException.Message));
                }
            }

            // Disposed after the try so that cleanup happens whether the install succeeded or
            // failed.
            serviceInstaller.Dispose();
            transactedInstaller.Dispose();
        }

        /// <summary>
        /// The /elevated flag marks the relaunched child, so it never tries to elevate again even
        /// if the elevation checks still report it as not elevated.
        /// </summary>
        static void DoInstall(RunMode runMode, string[] args, bool runningAsAdmin)
        {
            bool continueInParentProcess = true;

            // UAC Support
            if (Elevation.UACSupported() && Elevation.UACEnabled() && !Elevation.IsElevated() && !runningAsAdmin)
            {
                // If UAC is enabled and we're not already running as Admin,
                // run the process elevated
                try
                {
                    Assembly executingAssembly = Assembly.GetExecutingAssembly();
                    Process elevatedProcess = Elevation.RunElevatedProcess(executingAssembly.Location, args);

                    // Polls once a second until the child answers or can no longer be queried; the
                    // finally sleeps even when the loop breaks.
                    while (true)
                    {
                        try
                        {
                            if (elevatedProcess.Responding)
                            {
                                continueInParentProcess = false;
                                break;
                            }
                        }
                        catch
                        {
                            // The elevated process is gone or was never started; stop polling.
                            continueInParentProcess = false;
                            break;
                        }
                        finally
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
                catch(Elevation.ElevationException)
                {
                    // Do not continueInParentProcess or we will end up displaying MessageBox twice: once because the
                    // elevated process fails to launch, and once because the non-elevated process lacks Admin rights.
                }
                catch (System.Exception)
                {
                }
            }

            // The parent installs itself when the elevation branch was skipped; once the elevated
            // child was seen responding, or polling it threw, that child owns the work.
            if (continueInParentProcess)
            {
                DoInstall(runMode, args);
            }
        }
    }
}
