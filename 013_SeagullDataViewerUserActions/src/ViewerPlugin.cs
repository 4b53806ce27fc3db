/*
 * Exposes the user-actions views through the viewer's plug-in interface by creating one Main
 * control that owns this plug-in and passing populate, refresh and save calls straight to it. The
 * chosen view lives only in CurrentFilterType, and CurrentView translates it to and from a
 * position in Views.
 */
using System;
using System.Windows.Forms;

namespace Seagull.DataViewer
{
    /// <summary>The views of the security events: how the grid groups them, or the user's own (Custom).</summary>
    public enum FilterTypes
    {
        None = 0,
        Custom,
        Denied,
        ByAction,
        ByComputer,
        ByUser
    }
}

namespace Seagull.DataViewer.UserActions
{
    /// <summary>The viewer's plug-in of the security events (user actions).</summary>
    public class ViewerPlugin : IViewerPlugin
    {
        /// <summary>
        /// Same order as ViewNames, so index 2 is ByUser and "Events by User"; None and Denied are
        /// absent.
        /// </summary>
        private static readonly FilterTypes[] Views = { FilterTypes.ByAction, FilterTypes.ByComputer, FilterTypes.ByUser, FilterTypes.Custom };
        private readonly Main m_main;

        public ViewerPlugin()
        {
            m_main = new Main(this);
        }

        /// <summary>The plug-in's settings under HKEY_CURRENT_USER.</summary>
        public static string RegistryPath { get { return @"SOFTWARE\BrivaTia\System\HistoryViewer\UserActions"; } }

        public FilterTypes CurrentFilterType { get; set; } = FilterTypes.ByAction;

        public string Name { get { return "User Actions"; } }
        public Control MainControl { get { return m_main; } }
        public Control DetailsControl { get { return null; } }
        public string[] ViewNames { get { return new[] { "Events by Action", "Events by Computer", "Events by User", "Custom" }; } }

        public int CurrentView
        {
            // Gives -1 when CurrentFilterType is None or Denied.
            get { return Array.IndexOf(Views, CurrentFilterType); }
            // A value outside 0 to 3 throws IndexOutOfRangeException.
            set { CurrentFilterType = Views[value]; }
        }

        public void Populate() { m_main.PopulateGrid(); }
        public void RefreshGrid() { m_main.RefreshGrid(); }
        public void SaveState() { m_main.SaveState(); }
        public void UpdatePanelNames() { }
        public IPluginControl MyPluginControl { get { return null; } }
    }
}
