using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// Keeps a window's place and size between runs, under the current user's
    /// Software\Seagull Scientific\Window Positions\NAME.
    /// </summary>
    public static class WindowUtility
    {
        private const string Root = @"Software\Seagull Scientific\Window Positions\";

        /// <summary>Puts the window where it was last saved, if that is still on a screen.</summary>
        public static void LoadPosition(Form form, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Root + name))
            {
                string bounds = key == null ? null : key.GetValue("Bounds") as string;
                if (bounds == null)
                {
                    return;
                }
                Rectangle rectangle = (Rectangle)new RectangleConverter().ConvertFromInvariantString(bounds);
                if (Screen.FromRectangle(rectangle).WorkingArea.IntersectsWith(rectangle))
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Bounds = rectangle;
                }
            }
        }

        /// <summary>Saves the window's place and size (its normal ones when it is maximized).</summary>
        public static void SavePosition(Form form, string name)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root + name))
            {
                key.SetValue("Bounds", new RectangleConverter().ConvertToInvariantString(bounds));
            }
        }
    }
}
