/*
 * A WPF user control that keeps an ordered collection of list items, each wrapping an
 * IDynamicPanel, and shows the selected item's panel in a host. Setting Data clears the
 * collection, records the panel type, creates one panel per stored settings object and restores
 * the selection. Reading Data collects each panel's settings in list order, along with the current
 * selection index. The buttons hand insert, delete and swap to the collection, then select the
 * index it returns. Data must be set before New is clicked, because new panels are created from
 * the recorded type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Controls.ListEditor.Data;
using PrintStation.Controls.ListEditor.DataLayer;

namespace PrintStation.Controls.ListEditor.Windows
{
    /// <summary>
    /// Edits an ordered list of entries, each with its own panel (of TypeOfPanelToLoad): add, copy,
    /// delete and move entries, and edit the selected one in its panel.
    /// </summary>
    public partial class ListEditor : UserControl
    {
        /// <summary>
        /// The list's ItemsSource. The order of entries here is the order in which the Data getter
        /// returns the panels' settings.
        /// </summary>
        private readonly ListEditorPanelListCollection _items = new ListEditorPanelListCollection();
        /// <summary>
        /// Set only by the Data setter. NewPanel instantiates this type, so it needs a public
        /// parameterless constructor and must implement IDynamicPanel.
        /// </summary>
        private Type _panelType;

        public ListEditor()
        {
            InitializeComponent();
            Distinction = ListEditorPanelListCollection.Distinction.EnforceUniqueness;
            _list.ItemsSource = _items;
        }

        /// <summary>Whether new and copied entries get names of their own.</summary>
        public ListEditorPanelListCollection.Distinction Distinction { get; set; }

        /// <summary>The entries' settings; setting it builds one panel per entry.</summary>
        public ListEditorPanelData Data
        {
            get
            {
                ListEditorPanelData data = new ListEditorPanelData();
                data.TypeOfPanelToLoad = _panelType;
                foreach (ListEditorPanelListItem item in _items)
                {
                    data.PanelCollection.Add(item.Panel.GetPanelData());
                }
                // SelectedIndex is -1 when nothing is selected, so that value is what gets stored.
                data.LastSelectedIndex = _list.SelectedIndex;
                return data;
            }
            set
            {
                _items.Clear();
                _panelType = value.TypeOfPanelToLoad;
                foreach (IPanelData panelData in value.PanelCollection)
                {
                    IDynamicPanel panel = NewPanel();
                    panel.LoadPanelData(panelData);
                    // Loaded entries are added with AllowDuplicates whatever the Distinction
                    // property says, so stored names go in as they are.
                    _items.AddItem(NewItem(panel), ListEditorPanelListCollection.Distinction.AllowDuplicates);
                }
                // Clamps the stored index to the last entry. For example, LastSelectedIndex 5 with
                // 3 entries selects 2, and with no entries Min gives -1, which clears the
                // selection.
                Select(Math.Min(value.LastSelectedIndex, _items.Count - 1));
            }
        }

        private IDynamicPanel NewPanel()
        {
            return (IDynamicPanel)Activator.CreateInstance(_panelType);
        }

        private static ListEditorPanelListItem NewItem(IDynamicPanel panel)
        {
            ListEditorPanelListItem item = new ListEditorPanelListItem();
            item.Panel = panel;
            // The name and image are copied once, when the item is made.
            item.NameToDisplay = panel.NameToDisplay;
            item.Image = panel.Image;
            return item;
        }

        private void Select(int index)
        {
            _list.SelectedIndex = index;
        }

        private void List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListEditorPanelListItem item = _list.SelectedItem as ListEditorPanelListItem;
            _panelHost.Content = item == null ? null : item.Panel;
            // Copy and Delete need a selected entry, while Up and Down are not disabled here.
            _copyButton.IsEnabled = _deleteButton.IsEnabled = item != null;
        }

        private void New_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, -1 is passed as the position. The index InsertItemAfter
            // returns is then selected, which shows the new panel.
            Select(_items.InsertItemAfter(_list.SelectedIndex, NewItem(NewPanel()), Distinction));
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            if (_list.SelectedIndex > -1)
            {
                // The copy comes from the selected item's Clone and goes in right after it.
                Select(_items.InsertItemAfter(_list.SelectedIndex, _items[_list.SelectedIndex].Clone(), Distinction));
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            Select(_items.DeleteAt(_list.SelectedIndex));
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            // Swaps with the entry above, and Down_Click swaps with the one below. The selection
            // follows the index Swap returns.
            Select(_items.Swap(_list.SelectedIndex, _list.SelectedIndex - 1));
        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            Select(_items.Swap(_list.SelectedIndex, _list.SelectedIndex + 1));
        }
    }
}
