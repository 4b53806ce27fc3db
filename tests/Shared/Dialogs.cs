// Shared by the WinForms test projects (linked into each): answers the program's message boxes and
// hands its other windows to the test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// While a test runs: answers message boxes (with Answer: "Ok", "Cancel", "Yes" or "No") and
/// hands each other window that opens to its handler once, from the message loop.
/// </summary>
sealed class Dialogs : IDisposable
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    readonly Timer _timer = new Timer { Interval = 50 };
    readonly Dictionary<Type, Action<Form>> _handlers = new Dictionary<Type, Action<Form>>();
    readonly HashSet<Form> _handled = new HashSet<Form>();
    public readonly List<string> Messages = new List<string>();
    public string Answer = "Ok";

    public Dialogs()
    {
        _timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm" && _handled.Add(form))
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", Any).GetValue(form));
                    form.BeginInvoke((MethodInvoker)(() => form.GetType().GetMethod(Answer + "Click", Any)
                        .Invoke(form, new object[] { null, EventArgs.Empty })));
                }
                else if (_handlers.ContainsKey(form.GetType()) && form.Visible && _handled.Add(form))
                    form.BeginInvoke((MethodInvoker)(() => _handlers[form.GetType()](form)));
            }
        };
        _timer.Start();
    }

    public Dialogs On<T>(Action<T> handle) where T : Form
    {
        _handlers[typeof(T)] = form => handle((T)form);
        return this;
    }

    public void Dispose()
    {
        _timer.Dispose();
    }
}
