using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.BtSystem.Server;
using Xunit;

namespace Seagull.BtSystem.Setup.Tests
{
    /// <summary>
    /// The data service started in-process as the service host starts it, on a free port and an IPC
    /// name of this run's own, set in the program's appSettings (where the setup program's clients
    /// look), over a fresh system database.
    /// </summary>
    public sealed class SetupService : IDisposable
    {
        public readonly SystemDatabase Db = new SystemDatabase();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "btsetup_" + Guid.NewGuid().ToString("N"));
        private readonly Service m_service = new Service();

        public SetupService()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            SetAppSetting("DataServiceTcpPort", port.ToString());
            SetAppSetting("DataServiceIpcPort", "btsetup" + port);
            Directory.CreateDirectory(Dir);
            ServiceProperties.FileName = Path.Combine(Dir, "DataService.xml");
            File.WriteAllText(ServiceProperties.FileName, "<DataService><Settings><TcpPortDataService>" + port + "</TcpPortDataService>"
                + "<IpcPortDataService>btsetup" + port + "</IpcPortDataService><ConnectionString>" + SystemDatabase.ConnectionString(Db.Name)
                + "</ConnectionString><SystemDbIsSetup>true</SystemDbIsSetup></Settings></DataService>");
            typeof(Service).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_service, new object[] { new string[0] });
        }

        public void Dispose()
        {
            typeof(Service).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_service, null);
            Db.Dispose();
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// Mono reads the config file once into its config system's Configuration, of which each
        /// read of ConfigurationManager.AppSettings takes a copy: the entry is set there.
        /// </summary>
        private static void SetAppSetting(string key, string value)
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Configuration config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }

        /// <summary>A client of the service, as the setup program makes one.</summary>
        public static ServiceClientHelper Client()
        {
            ServiceClientHelper client = new ServiceClientHelper();
            Assert.True(client.Connect());
            return client;
        }
    }

    /// <summary>Runs WinForms code on an STA thread, and answers the dialogs it opens.</summary>
    public static class Ui
    {
        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() => { try { body(); } catch (Exception ex) { error = ex; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception(error.ToString(), error);
        }

        /// <summary>Pumps messages until the condition holds (at most 30 s).</summary>
        public static void Until(Func<bool> condition, Func<string> what = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out " + (what == null ? "" : what()));
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public).Invoke(target, args);
        }

        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T;
                if (found != null && (match == null || match(found)))
                    return found;
                found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// While alive, hands each modal dialog that opens to answer (message boxes as their text and
        /// form), which closes it; the texts of the message boxes are kept in Messages.
        /// </summary>
        public sealed class Dialogs : IDisposable
        {
            public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
            private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 100 };

            public Dialogs(Func<Form, DialogResult> answerMessage, Action<Form> answerForm = null)
            {
                m_timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                            form.DialogResult = answerMessage(form);
                        }
                        else if (answerForm != null)
                        {
                            answerForm(form);
                        }
                    }
                };
                m_timer.Start();
            }

            public void Dispose()
            {
                m_timer.Dispose();
            }
        }
    }
}
