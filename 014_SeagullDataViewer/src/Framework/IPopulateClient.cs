using DevExpress.XtraGrid;

namespace Seagull.DataViewer
{
    /// <summary>What a GridPopulatorEngine asks of the screen whose grid it fills.</summary>
    public interface IPopulateClient
    {
        GridControl TargetGrid { get; }
        bool IsPopulatedAsync { get; }
        bool IsRefreshing { get; set; }
        bool IsExporting { get; set; }

        /// <summary>Works out the criteria; true when they changed.</summary>
        bool UpdateFiltering();

        /// <summary>Creates the data source; false when there is none.</summary>
        bool LoadDataSource();

        void ExportMainView();
        bool SetDataSource(GridControl grid);
        void OnPrePopulate();
        void OnPostPopulate(bool success);
        bool OnPreRefresh();
        void OnPostRefresh();
        void OnPostAsyncLoadData();
    }
}
