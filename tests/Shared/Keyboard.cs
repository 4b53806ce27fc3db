// Shared by the WinForms test projects (linked into each): presses keys as the user does.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Presses keys (SendKeys notation) in a form: they go through Mono's X11 event queue to the control
/// that has the focus, as typed keys do. SendKeys sends them to the window with the X input focus,
/// which no window manager gives the form under Xvfb, so it is given here.
/// </summary>
static class Keyboard
{
    [DllImport("libX11")]
    static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

    public static void Press(Form form, string keys)
    {
        IntPtr display = (IntPtr)Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms")
            .GetField("DisplayHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        XSetInputFocus(display, form.Handle, 1, IntPtr.Zero);
        SendKeys.SendWait(keys);
    }
}
