using System;
using System.Collections.Generic;

namespace PrintStation.Controls.ListEditor.Data
{
    /// <summary>
    /// Stores a panel type, the settings of each panel and the last selection, as one object.
    /// </summary>
    public class ListEditorPanelData
    {
        #region Public Properties

        /// <summary>
        /// Get or Set the Panel type to load.
        /// </summary>
        public Type TypeOfPanelToLoad { get; set; }

        private List<IPanelData> _panelCollection;

        /// <summary>
        /// Gets or Sets the panel data collection.
        /// </summary>
        public List<IPanelData> PanelCollection
        {
            get 
            {
                // Created on first read, so the getter never returns null. Setting null makes the
                // next read start a fresh empty list.
                if (_panelCollection == null)
                {
                    _panelCollection = new List<IPanelData>();
                }
                return _panelCollection; 
            }
            set { _panelCollection = value; }
        }

        /// <summary>
        /// Gets or Sets the last selected item.
        /// </summary>
        public int LastSelectedIndex { get; set; }
        #endregion Public Properties
    }
}
