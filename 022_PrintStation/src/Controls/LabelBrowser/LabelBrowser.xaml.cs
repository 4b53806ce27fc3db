using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Support;

namespace PrintStation.Controls.LabelBrowser
{
    public delegate void BrowserItemEventHandler(object sender, IBrowserItem item);

    /// <summary>
    /// Shows the entries of a folder (or the libraries, at home) as thumbnails or tiles, sorted,
    /// at the zoom's size. Choosing an entry (one or two clicks, or Enter) raises ItemExecuted; a
    /// second choice within ClickWaitMilliseconds is ignored, so one click prints once.
    /// </summary>
    public partial class LabelBrowser : UserControl
    {
        /// <summary>
        /// 160 until Main sets the size from the saved zoom level.
        /// </summary>
        public static readonly DependencyProperty ItemSizeProperty =
            DependencyProperty.Register("ItemSize", typeof(double), typeof(LabelBrowser), new UIPropertyMetadata(160.0));

        public static readonly DependencyProperty TileColumnsProperty =
            DependencyProperty.Register("TileColumns", typeof(int), typeof(LabelBrowser), new UIPropertyMetadata(3));

        private readonly ObservableCollection<IBrowserItem> _items = new ObservableCollection<IBrowserItem>();
        private AppData.SiteView _view;
        /// <summary>
        /// MinValue, so the first choice is never inside the wait.
        /// </summary>
        private DateTime _lastExecuted = DateTime.MinValue;

        public event BrowserItemEventHandler ItemExecuted;

        public LabelBrowser()
        {
            InitializeComponent();
            Resources["ToolTipSelector"] = new UI.Controls.ToolTipDataTemplateSelector();
            _list.ItemsSource = _items;
            // Single click until Main applies the saved click method.
            ClickMethod = AppData.ClickMethod.SingleClick;
        }

        public double ItemSize
        {
            get { return (double)GetValue(ItemSizeProperty); }
            set { SetValue(ItemSizeProperty, value); }
        }

        public int TileColumns
        {
            get { return (int)GetValue(TileColumnsProperty); }
            set { SetValue(TileColumnsProperty, value); }
        }

        public AppData.SiteView View
        {
            get { return _view; }
            set
            {
                _view = value;
                bool tile = value == AppData.SiteView.Tile;
                // Panel and template are swapped together; both keys must be in this control's
                // resources.
                _list.ItemsPanel = (ItemsPanelTemplate)Resources[tile ? "TilePanel" : "ThumbnailPanel"];
                _list.ItemTemplate = (DataTemplate)Resources[tile ? "TileTemplate" : "ThumbnailTemplate"];
            }
        }

        public AppData.ClickMethod ClickMethod { get; set; }

        /// <summary>
        /// Zero or less means no wait: every choice runs.
        /// </summary>
        public int ClickWaitMilliseconds { get; set; }

        public IComparer<IBrowserItem> Sorter { get; set; }

        public ObservableCollection<IBrowserItem> Items
        {
            get { return _items; }
        }

        /// <summary>The text shown while there are no entries (nothing found, loading...).</summary>
        public string EmptyMessage
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        /// <summary>
        /// Shows the entries, sorted. An entry that has not changed from the one of the same name
        /// shown now keeps the old one, so its thumbnail is not made again.
        /// </summary>
        public void SetItems(IEnumerable<IBrowserItem> items)
        {
            List<IBrowserItem> sorted = new List<IBrowserItem>();
            foreach (IBrowserItem item in items)
            {
                IBrowserItem shown = null;
                // Names are compared exactly. The first unchanged entry of the same name is
                // reused, so its image is not made again.
                foreach (IBrowserItem old in _items)
                {
                    if (old.Name == item.Name && !item.HasChanged(old))
                    {
                        shown = old;
                        break;
                    }
                }
                sorted.Add(shown ?? item);
            }
            // Without a sorter the entries keep the order given.
            if (Sorter != null)
            {
                sorted.Sort(Sorter);
            }
            // The same collection is cleared and refilled, so the list's ItemsSource stays bound.
            _items.Clear();
            foreach (IBrowserItem item in sorted)
            {
                _items.Add(item);
            }
            _message.Visibility = _items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Execute()
        {
            IBrowserItem item = _list.SelectedItem as IBrowserItem;
            // Nothing runs when nothing is selected or inside the wait. With a 500 ms wait, a
            // second choice after 300 ms is ignored and one after 600 ms runs. Only a choice that
            // runs moves the time, so ignored clicks do not extend the wait.
            if (item == null || (DateTime.Now - _lastExecuted).TotalMilliseconds < ClickWaitMilliseconds)
            {
                return;
            }
            _lastExecuted = DateTime.Now;
            BrowserItemEventHandler handler = ItemExecuted;
            if (handler != null)
            {
                handler(this, item);
            }
        }

        private void List_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ContainerFromElement is null when the click missed every item (empty space, scroll
            // bar). Queuing Execute lets the list finish handling the click before the selection
            // is read.
            if (ClickMethod == AppData.ClickMethod.SingleClick && ItemsControl.ContainerFromElement(_list, (DependencyObject)e.OriginalSource) != null)
            {
                Dispatcher.BeginInvoke(new Action(Execute));
            }
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ClickMethod == AppData.ClickMethod.DoubleClick)
            {
                Execute();
            }
        }

        private void List_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Execute();
                // Handled, so Enter goes no further than the list.
                e.Handled = true;
            }
        }
    }
}
