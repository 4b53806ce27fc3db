/*
 * Wraps a dynamic panel as a list entry whose display name and image raise PropertyChanged for
 * binding. It listens to the panel's PropertyChanged and copies the panel's Image and
 * NameToDisplay when those change, so the list follows edits made in the panel.
 */
using System;
using PrintStation.Controls.ListEditor.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace PrintStation.Controls.ListEditor.DataLayer
{
    public class ListEditorPanelListItem : INotifyPropertyChanged
    {
        #region Public Properties

        private string _nameToDisplay = string.Empty;
        public string NameToDisplay
        {
            get 
            {
                return _nameToDisplay; 
            }
            set 
            {
                // Notifies only on a real change. The comparison is ordinal, so a change of case
                // alone still raises the event.
                if (!string.Equals(_nameToDisplay, value))
                {
                    _nameToDisplay = value;
                    OnPropertyChanged("NameToDisplay");
                }
                
            }
        }

        private ImageSource _image;
        public ImageSource Image 
        {
            get { return _image; }
            set 
            { 
                _image = value;
                // Unlike the name, the image raises PropertyChanged even when the same value is
                // assigned again.
                OnPropertyChanged("Image");
            }
        }

        private IDynamicPanel _panel;
        public IDynamicPanel Panel
        {
            get { return _panel; }
            set 
            {
                if (_panel != null)
                {
                    // Detaches from the previous panel so that it no longer updates this item.
                    _panel.PropertyChanged -= Panel_PropertyChanged;
                }
                _panel = value;
                _panel.PropertyChanged += Panel_PropertyChanged;
            }
        }
        #endregion Public Properties

        #region Public Methods

        public ListEditorPanelListItem Clone()
        {
            ListEditorPanelListItem item = new ListEditorPanelListItem();
            item.NameToDisplay = this.NameToDisplay;
            item.Image = this.Image;
            // Assigning through the setter subscribes the copy to the panel returned by
            // Panel.Clone, not to the original's panel.
            item.Panel = this.Panel.Clone();
            return item;
        }
        #endregion Public Methods

        #region Event Handlers

        private void Panel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two property names are forwarded; other panel changes are ignored.
            if (string.Equals(e.PropertyName,"Image"))
            {
                this.Image = Panel.Image;
            }
            if (string.Equals(e.PropertyName, "NameToDisplay"))
            {
                this.NameToDisplay = Panel.NameToDisplay;
            }
        }

        #endregion Event Handlers

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Implementation

    }
}
