using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;

namespace Seagull.Security.Encryptor.Tests
{
    /// <summary>
    /// Runs the encryptor's own Main in an application domain of its own (so each test has a fresh
    /// program, and Main's entry assembly is the encryptor), and drives it through Driver.
    /// </summary>
    sealed class EncryptorProgram : IDisposable
    {
        readonly AppDomain _domain;
        readonly Thread _main;
        public readonly Driver Driver;

        public EncryptorProgram(string settingsFile)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            _domain = AppDomain.CreateDomain("encryptor", null,
                new AppDomainSetup { ApplicationBase = dir, ShadowCopyFiles = "false" });
            Driver = (Driver)_domain.CreateInstanceAndUnwrap(typeof(Driver).Assembly.FullName, typeof(Driver).FullName);
            Driver.SetSettingsFile(settingsFile);
            _main = new Thread(() => _domain.ExecuteAssembly(Path.Combine(dir, "Seagull.Security.Encryptor.exe")));
            _main.Start();
            Driver.WaitForForm();
        }

        /// <summary>Whether Main has returned within the time.</summary>
        public bool Ended(int milliseconds)
        {
            return _main.Join(milliseconds);
        }

        public void Dispose()
        {
            if (_main.IsAlive)
            {
                Driver.Click("buttonClose");
                _main.Join(20000);
            }
            AppDomain.Unload(_domain);
        }
    }

    /// <summary>Works in the program's domain: finds its window, presses its buttons, answers its dialogs.</summary>
    public class Driver : MarshalByRefObject
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        Form _form;

        /// <summary>File names the next file dialog is answered with.</summary>
        public string[] FilesToOpen;
        /// <summary>Texts of the message boxes answered so far.</summary>
        public readonly List<string> Messages = new List<string>();
        public int FileDialogsShown;
        readonly List<Form> _answered = new List<Form>();

        static object Field(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, Any) == null)
                type = type.BaseType;
            return type.GetField(name, Any).GetValue(owner);
        }

        public void SetSettingsFile(string fileName)
        {
            // Reading LocalFile first runs the class's field initializers, which would else overwrite the value later.
            if (StorageManager.LocalFile != fileName)
                typeof(StorageManager).GetField("_localFile", Any).SetValue(null, fileName);
        }

        /// <summary>A value under HKEY_CURRENT_USER as this program sees it.</summary>
        public object UserRegistryValue(string key, string name)
        {
            using (Microsoft.Win32.RegistryKey opened = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key))
                return opened.GetValue(name);
        }

        public void WaitForForm()
        {
            // Up when its Shown event (after Load) has been raised.
            Until(() => { foreach (Form f in FormsOpen()) if (f is EncryptionForm && (bool)Field(f, "shown_raised")) _form = f; return _form != null; });
        }

        T OnForm<T>(Func<T> read)
        {
            return (T)_form.Invoke(read);
        }

        /// <summary>Clicks a button of the window and answers the dialogs it opens until its handler returns.</summary>
        public void Click(string button)
        {
            if (button == "buttonRemove")
                _removed.AddRange(OnForm(() =>
                {
                    List<Task> tasks = new List<Task>();
                    foreach (ListViewItem item in ((ListView)Field(_form, "listViewFormats")).SelectedItems)
                        if (item.Tag is Task) tasks.Add((Task)item.Tag);
                    return tasks;
                }));
            IAsyncResult click = _form.BeginInvoke((MethodInvoker)(() => ((Button)Field(_form, button)).PerformClick()));
            Until(() => click.IsCompleted);
        }

        public bool Enabled(string control)
        {
            return OnForm(() => ((Control)Field(_form, control)).Enabled);
        }

        public string[] KeyList()
        {
            return OnForm(() =>
            {
                ComboBox combo = (ComboBox)Field(_form, "comboNewKey");
                List<string> items = new List<string>();
                foreach (object item in combo.Items) items.Add(item.ToString());
                items.Add("selected " + combo.SelectedIndex);
                return items.ToArray();
            });
        }

        public void SelectKey(int index)
        {
            OnForm(() => ((ComboBox)Field(_form, "comboNewKey")).SelectedIndex = index);
        }

        /// <summary>Each row as "file name: key text".</summary>
        public string[] Rows()
        {
            return OnForm(() =>
            {
                List<string> rows = new List<string>();
                foreach (ListViewItem item in ((ListView)Field(_form, "listViewFormats")).Items)
                    rows.Add(Path.GetFileName(item.Text) + ": " + item.SubItems[1].Text + (item.Selected ? " (selected)" : ""));
                return rows.ToArray();
            });
        }

        readonly List<Task> _removed = new List<Task>();

        /// <summary>Statuses of the tasks of the rows removed by Remove, in row order.</summary>
        public string[] RemovedTasks()
        {
            return _removed.ConvertAll(t => t.Status.ToString()).ToArray();
        }

        /// <summary>Status of the task a row is waiting for, or null.</summary>
        public string PendingTask(int row)
        {
            return OnForm(() =>
            {
                Task task = ((ListView)Field(_form, "listViewFormats")).Items[row].Tag as Task;
                return task == null ? null : task.Status.ToString();
            });
        }

        /// <summary>Waits until no row is retrieving or encrypting any more.</summary>
        public string[] RowsWhenDone()
        {
            string[] rows = null;
            Until(() => Array.TrueForAll(rows = Rows(), r => !r.Contains("<Retrieving...>") && !r.Contains("<Encrypting...>")));
            return rows;
        }

        object Manager
        {
            get { return typeof(EncryptionForm).Assembly.GetType("Seagull.Security.Encryptor.EncryptionManager").GetField("_instance", Any).GetValue(null); }
        }

        public bool IsRunning
        {
            get { return (bool)Manager.GetType().GetProperty("IsRunning", Any).GetValue(Manager); }
        }

        public int AliveEngines
        {
            get { return ((TaskManager)Field(Manager, "_manager")).TaskEngines.AliveCount; }
        }

        /// <summary>Hands a task that throws to the program's engine pool.</summary>
        public void QueueFailingTask(string error)
        {
            Manager.GetType().GetMethod("QueueTasks", Any).Invoke(Manager, new object[] { new List<Task> { new FailingTask(error) } });
        }

        public void WaitForMessage()
        {
            int count = Messages.Count;
            Until(() => Messages.Count > count && !FormsOpen().Exists(f => f.GetType().Name == "MessageBoxForm"));
        }

        /// <summary>Waits (up to 60 s) for the condition, answering file dialogs and message boxes meanwhile.</summary>
        void Until(Func<bool> done)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(60);
            while (!done())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("the program did not get there; messages: " + string.Join(" | ", Messages));
                Thread.Sleep(50);
                foreach (Form form in new List<Form>(FormsOpen()))
                {
                    if (form.GetType().Name == "DialogForm" && !_answered.Contains(form))
                    {
                        FileDialog dialog = (FileDialog)Field(form, "owner");
                        FileDialogsShown++;
                        _answered.Add(form);
                        form.BeginInvoke((MethodInvoker)delegate
                        {
                            ((ComboBox)Field(dialog, "fileNameComboBox")).Text = "\"" + string.Join("\" \"", FilesToOpen) + "\"";
                            ((Button)Field(dialog, "openSaveButton")).PerformClick();
                        });
                    }
                    else if (form.GetType().Name == "MessageBoxForm" && !_answered.Contains(form))
                    {
                        _answered.Add(form);
                        Messages.Add((string)Field(form, "msgbox_text"));
                        form.BeginInvoke((MethodInvoker)form.Close);
                    }
                }
            }
        }

        static List<Form> FormsOpen()
        {
            List<Form> forms = new List<Form>();
            try
            {
                foreach (Form form in Application.OpenForms)
                    if (form.Visible) forms.Add(form);
            }
            catch (InvalidOperationException)
            {
                // The list changed meanwhile; look again next time.
            }
            return forms;
        }

        class FailingTask : Task
        {
            readonly string _error;
            public FailingTask(string error) { _error = error; }
            protected override bool OnRun() { throw new IOException(_error); }
        }
    }
}
