using System;

namespace Seagull.DataViewer
{
    /// <summary>
    /// Fills a client's grid: the filter, the data source, and once the grid has loaded it
    /// (AsyncCompleted of an asynchronous source, else at once) OnPostAsyncLoadData, then
    /// OnPostPopulate or OnPostRefresh. A failure empties the grid and still ends the sequence.
    /// </summary>
    public class GridPopulatorEngine
    {
        private readonly IPopulateClient m_client;
        private bool m_waiting;
        private bool m_refreshing;

        public GridPopulatorEngine(IPopulateClient client)
        {
            m_client = client;
        }

        public void Execute()
        {
            m_client.OnPrePopulate();
            Run(false);
        }

        public void Refresh()
        {
            if (!m_client.OnPreRefresh())
                return;
            m_client.IsRefreshing = true;
            Run(true);
        }

        private void Run(bool refreshing)
        {
            m_refreshing = refreshing;
            bool success = false;
            try
            {
                m_client.UpdateFiltering();
                if (m_client.TargetGrid != null && m_client.LoadDataSource())
                {
                    // Set before the source goes in: the grid may finish loading it at once.
                    m_waiting = m_client.IsPopulatedAsync;
                    success = m_client.SetDataSource(m_client.TargetGrid);
                }
            }
            catch (Exception)
            {
                success = false;
            }
            if (!success)
            {
                m_waiting = false;
                if (m_client.TargetGrid != null)
                    m_client.TargetGrid.DataSource = null;
            }
            if (!m_waiting)
                Complete(success);
        }

        /// <summary>The grid has loaded its source (the views' AsyncCompleted).</summary>
        public void OnAsyncDataLoadComplete(object sender, EventArgs e)
        {
            if (!m_waiting)
                return;
            m_waiting = false;
            Complete(true);
        }

        private void Complete(bool success)
        {
            m_client.OnPostAsyncLoadData();
            if (m_refreshing)
            {
                m_client.IsRefreshing = false;
                m_client.OnPostRefresh();
            }
            else
            {
                m_client.OnPostPopulate(success);
            }
        }
    }
}
