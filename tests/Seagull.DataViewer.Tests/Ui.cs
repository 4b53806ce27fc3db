using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Seagull.DataViewer.Tests
{
    /// <summary>What the screen tests share: the message loop run a while, and the controls of a kind inside a control.</summary>
    static class Ui
    {
        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static IEnumerable<T> All<T>(Control parent) where T : class
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                    yield return found;
                foreach (T inner in All<T>(child))
                    yield return inner;
            }
        }
    }
}
