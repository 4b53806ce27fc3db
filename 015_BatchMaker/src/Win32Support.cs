using System;
using System.Drawing;
using System.Windows.Forms;

namespace BatchMaker
{
    /// <summary>The window functions the batch list uses, done with managed code.</summary>
    static class Win32Support
    {
        private const int WM_VSCROLL = 0x0115;
        private const int SB_LINEUP = 0;

        /// <summary>A cursor showing the bitmap; the bitmap is copied, so the caller may dispose it.</summary>
        public static Cursor CreateCursor(Bitmap bitmap, int xHotSpot, int yHotSpot)
        {
            using (Bitmap copy = new Bitmap(bitmap))
            {
                return new Cursor(copy.GetHicon());
            }
        }

        /// <summary>Handles WM_VSCROLL to a list view: scrolls it one line up (SB_LINEUP) or down.</summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            ListView view = Control.FromHandle(hWnd) as ListView;
            if (msg == WM_VSCROLL && view != null && view.TopItem != null)
            {
                int top = view.TopItem.Index;
                int index = wParam.ToInt32() == SB_LINEUP ? top - 1 : top + view.ClientSize.Height / Math.Max(1, view.TopItem.Bounds.Height);
                if (0 <= index && index < view.Items.Count)
                {
                    view.EnsureVisible(index);
                }
            }
            return IntPtr.Zero;
        }
    }
}
