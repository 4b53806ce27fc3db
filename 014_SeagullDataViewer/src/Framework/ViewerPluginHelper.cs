using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace Seagull.DataViewer
{
    public static class ViewerPluginHelper
    {
        /// <summary>Gives the plug-in's filter panel the time span chosen on its toolbar.</summary>
        public static void UpdateTimeSpan(IViewerPlugin plugin, RepositoryItemComboBox edit, BarEditItem item)
        {
            BasePluginMainControl main = plugin == null ? null : plugin.MainControl as BasePluginMainControl;
            int index = edit.Items.IndexOf(item.EditValue);
            if (main != null && index >= 0)
                main.SetTimeSpanIndex(index);
        }
    }
}
