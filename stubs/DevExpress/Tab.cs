// Stand-in for the DevExpress tab control (DevExpress.XtraTab): a WinForms TabControl whose pages
// are XtraTabPages, raising SelectedPageChanged with the previous and new page.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Uses the WinForms tab selection to drive the XtraTab-style page change event.
    /// </summary>
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        private XtraTabPage m_previous;

        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public TabHeaderLocation HeaderLocation { get; set; }
        public event TabPageChangedEventHandler SelectedPageChanged;

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            XtraTabPage page = SelectedTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(m_previous, page));
            m_previous = page;
        }

        public void BeginInit() { }
        public void EndInit() { m_previous = SelectedTabPage; }
    }

    public class XtraTabPage : TabPage
    {
        /// <summary>
        /// PageVisible is only stored here; false leaves the tab shown, whereas the real page hides
        /// its header.
        /// </summary>
        public bool PageVisible { get; set; } = true;
        public System.Drawing.Image Image { get; set; }
    }
}
