using System.Windows.Forms;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Base of the Database and Service pages: rows of a prompt and a value, shown again from what
    /// the form's refresh thread last read, twice a second while the page's tab is selected.
    /// </summary>
    public abstract class InfoTabPage : UserControl, ILogDBSetupTabPage
    {
        private readonly Timer m_timer = new Timer { Interval = 500 };
        protected readonly TableLayoutPanel m_panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
        protected LogDBSetupForm m_form;

        protected InfoTabPage()
        {
            Size = new System.Drawing.Size(400, 300);
            m_panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(m_panel);
            m_timer.Tick += (sender, e) => ShowInfo();
        }

        protected void AddRow(string prompt, Label value)
        {
            value.AutoSize = true;
            m_panel.Controls.Add(new Label { Text = prompt, AutoSize = true }, 0, m_panel.RowCount);
            m_panel.Controls.Add(value, 1, m_panel.RowCount++);
        }

        public virtual bool ReadOnly { get; set; }

        public void Init(LogDBSetupForm theForm)
        {
            m_form = theForm;
            ShowInfo();
        }

        public void Active(bool bOnOff)
        {
            if (bOnOff)
            {
                ShowInfo();
                m_timer.Start();
            }
            else
            {
                m_timer.Stop();
            }
        }

        public bool IsValid() { return true; }

        public void Save() { }

        public void CancelSave() { }

        /// <summary>Shows the form's latest reading; does nothing before Init.</summary>
        private void ShowInfo()
        {
            if (m_form != null)
                ShowInfo(m_form);
        }

        protected abstract void ShowInfo(LogDBSetupForm form);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
