// Stand-in for the DevExpress rich edit control (DevExpress.XtraRichEdit): a read-only text box that
// shows the text of the HTML it is given (tags dropped, line and cell breaks kept, entities decoded);
// HtmlText returns the HTML as given; the document copies its text to the clipboard.
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    /// <summary>
    /// Keeps no document model: the control's plain text and its HTML are two stored strings, and
    /// each setter rewrites both of them together.
    /// </summary>
    public enum RichEditViewType { Simple, Draft, PrintLayout }
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }

    public class RichEditControl : Control
    {
        private readonly TextBox m_text = new TextBox { Multiline = true, AutoSize = false, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
        private string m_html = string.Empty;

        public RichEditControl()
        {
            Controls.Add(m_text);
            m_text.BackColor = System.Drawing.SystemColors.Window;
            Document = new Document(this);
        }

        /// <summary>The text box fills the control also when it was made on a hidden tab page (Mono lays it out once only).</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            m_text.Bounds = ClientRectangle;
        }

        public RichEditViewType ActiveViewType { get; set; }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public Document Document { get; }
        /// <summary>
        /// ReadOnly is only stored, and the inner text box stays read-only whatever its value. The
        /// real control lets the user edit unless ReadOnly is set.
        /// </summary>
        public bool ReadOnly { get; set; }
        public object MenuManager { get; set; }
        public bool ShowCaretInReadOnly { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();

        public string HtmlText
        {
            get { return m_html; }
            set
            {
                m_html = value ?? string.Empty;
                m_text.Text = HtmlToText(m_html);
            }
        }

        public override string Text
        {
            get { return m_text.Text; }
            set { m_html = WebUtility.HtmlEncode(value ?? string.Empty); m_text.Text = value; }
        }

        public static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s*\r?\n\s*", " ");
            text = Regex.Replace(text, @"<\s*(br|/p|/tr|/h\d|/div|/li|/title)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<\s*/t[dh]\s*>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            return Regex.Replace(text, @"[ \t]*\r\n[ \t]*", "\r\n").Trim();
        }
    }

    public class RichEditControlOptions
    {
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
    }

    public class RulerOptions
    {
        public RichEditRulerVisibility Visibility { get; set; }
    }

    public class DocumentCapabilitiesOptions
    {
        public DocumentCapability Hyperlinks { get; set; }
        public DocumentCapability Tables { get; set; }
        public DocumentCapability InlinePictures { get; set; }
    }

    public class DocumentRange
    {
        internal DocumentRange(string text) { Text = text; }
        internal string Text { get; }
    }

    public class Document
    {
        private readonly RichEditControl m_owner;

        internal Document(RichEditControl owner) { m_owner = owner; }

        public DocumentRange Range { get { return new DocumentRange(m_owner.Text); } }

        /// <summary>Puts the range's text on the clipboard.</summary>
        public void Copy(DocumentRange range)
        {
            if (!string.IsNullOrEmpty(range.Text))
                Clipboard.SetText(range.Text);
        }
    }
}
