/*
 * Keeps one shared start-up window. Instance creates it when first asked for, or again after the
 * last one closed. Callers set Title and SubTitle, and CollectData fills in the middle text with
 * the version and date. Once the window is shown, a timer closes it after three seconds; clicking
 * the middle text closes it sooner. Closing clears the shared instance.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace Seagull.Framework.About
{
    /// <summary>
    /// The start-up screen: the program's title, subtitle and version, shown for a few seconds (or
    /// until clicked) while the program starts.
    /// </summary>
    public class Splash : Form
    {
        /// <summary>
        /// Set to null when the window closes, so the next Instance call builds a new form instead
        /// of returning a closed one.
        /// </summary>
        private static Splash _instance;
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 48, Font = new Font(FontFamily.GenericSansSerif, 18f), TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label _subTitle = new Label { Dock = DockStyle.Top, Height = 28, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label _data = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        /// <summary>
        /// 3000 ms, counted from when the window is shown, not from when it is constructed.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 3000 };

        private Splash()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 180);
            BackColor = Color.White;
            // Docked controls are laid out from the last added to the first, so _title takes the
            // top, _subTitle goes under it and _data fills the rest.
            Controls.Add(_data);
            Controls.Add(_subTitle);
            Controls.Add(_title);
            _timer.Tick += (s, e) => Close();
            _data.Click += (s, e) => Close();
            Shown += (s, e) => _timer.Start();
            // Disposes the timer and frees the slot, so a form that has closed is not reused.
            FormClosed += (s, e) => { _timer.Dispose(); _instance = null; };
        }

        public static Splash Instance
        {
            get { return _instance ?? (_instance = new Splash()); }
        }

        public string Title
        {
            get { return _title.Text; }
            // Also becomes the window caption.
            set { _title.Text = value; Text = value; }
        }

        public string SubTitle
        {
            get { return _subTitle.Text; }
            set { _subTitle.Text = value; }
        }

        /// <summary>The culture the collected data is written in.</summary>
        public CultureInfo Culture { get; set; }

        /// <summary>Collects what the screen shows beside the titles: the program's version and the date.</summary>
        public void CollectData()
        {
            CultureInfo culture = Culture ?? CultureInfo.CurrentCulture;
            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            // The "D" format writes the date in the culture's long date pattern, on its own line
            // under the version.
            _data.Text = string.Format(culture, "Version {0}\n{1:D}", program.GetName().Version, DateTime.Now);
        }
    }
}
