using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Seagull.BtSystem.Setup
{
    /// <summary>The setup dialog's entry, for SetupExe.Main.</summary>
    static class Program
    {
        /// <summary>The log listener that shows the log's entries to the user in message boxes.</summary>
        public const string SeagullListenerName = "SeagullMessageListener";

        /// <summary>
        /// Shows the setup dialog modally, in the language given (a culture name; the user's when
        /// empty or unknown), owned by the window of that handle when there is one.
        /// </summary>
        public static void ShowDialog(IntPtr parentHwnd, string language)
        {
            if (!string.IsNullOrEmpty(language))
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(language);
                }
                catch (CultureNotFoundException)
                {
                }
            }
            Application.EnableVisualStyles();
            using (LogDBSetupForm form = new LogDBSetupForm())
            {
                if (parentHwnd == IntPtr.Zero)
                {
                    form.ShowDialog();
                    return;
                }
                NativeWindow owner = new NativeWindow();
                owner.AssignHandle(parentHwnd);
                try
                {
                    form.ShowDialog(owner);
                }
                finally
                {
                    owner.ReleaseHandle();
                }
            }
        }
    }
}
