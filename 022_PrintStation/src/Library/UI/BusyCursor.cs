using System.Windows.Input;
using System.Windows.Threading;

namespace PrintStation.Library.UI
{
    public static class BusyCursor
    {
        /// <summary>Shows the wait cursor until the dispatcher is idle again (the work that follows is done).</summary>
        public static void Wait()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new System.Action(() => Mouse.OverrideCursor = null));
        }
    }
}
