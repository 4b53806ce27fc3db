// Stand-in for the DevExpress ASP.NET popup control (DevExpress.Web.ASPxPopupControl): a plain WebForms
// control that renders a window over the page with its content page in a frame (a relative ContentUrl is left to the
// browser), and a small client
// object (ClientInstanceName) with Show() and Hide().
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxClasses;

namespace DevExpress.Web.ASPxClasses
{
    public enum CloseAction
    {
        None,
        CloseButton,
        OuterMouseClick
    }

    public enum PopupHorizontalAlign
    {
        NotSet,
        WindowCenter
    }

    public enum PopupVerticalAlign
    {
        NotSet,
        WindowCenter
    }

    public class Paddings
    {
        public Unit Padding { get; set; }
    }

    public class AppearanceStyle
    {
        private readonly Paddings _paddings = new Paddings();

        public Paddings Paddings
        {
            get { return _paddings; }
        }
    }
}

namespace DevExpress.Web.ASPxPopupControl
{
    public class ASPxPopupControl : WebControl
    {
        private readonly AppearanceStyle _contentStyle = new AppearanceStyle();

        public ASPxPopupControl() : base(HtmlTextWriterTag.Div)
        {
            CloseAction = CloseAction.CloseButton;
        }

        public string ContentUrl { get; set; }

        public AppearanceStyle ContentStyle
        {
            get { return _contentStyle; }
        }

        public bool ShowOnPageLoad { get; set; }

        public string HeaderText { get; set; }

        public bool ShowHeader { get; set; } = true;

        public bool Modal { get; set; }

        public CloseAction CloseAction { get; set; }

        public bool EnableClientSideAPI { get; set; }

        public string ClientInstanceName { get; set; }

        public Unit MinHeight { get; set; }

        public Unit MinWidth { get; set; }

        public PopupHorizontalAlign PopupHorizontalAlign { get; set; }

        public PopupVerticalAlign PopupVerticalAlign { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            string id = ClientID;
            // The window is always centred in the viewport here, and PopupHorizontalAlign and
            // PopupVerticalAlign are never read, while DevExpress positions the popup by them.
            string window = "position:fixed;left:50%;top:50%;background:#fff;border:1px solid #888;box-shadow:0 0 12px #444;z-index:1001;" +
                "width:" + Width + ";height:" + Height + ";min-width:" + MinWidth + ";min-height:" + MinHeight + ";" +
                "margin-left:calc(-" + Width + " / 2);margin-top:calc(-" + Height + " / 2);padding:" + ContentStyle.Paddings.Padding;
            writer.Write("<div id=\"" + id + "\" style=\"display:" + (ShowOnPageLoad ? "block" : "none") + "\">");
            if (Modal)
            {
                writer.Write("<div style=\"position:fixed;left:0;top:0;right:0;bottom:0;background:rgba(0,0,0,0.4);z-index:1000\"></div>");
            }
            writer.Write("<div style=\"" + window + "\">");
            if (ShowHeader)
            {
                writer.Write("<div style=\"font-weight:bold;padding:4px\">" + System.Web.HttpUtility.HtmlEncode(HeaderText) + "</div>");
            }
            // With OuterMouseClick no close link is drawn and a click outside the window does
            // nothing in this stub, unlike DevExpress, where OuterMouseClick hides the popup on a
            // click outside it.
            if (CloseAction == CloseAction.CloseButton)
            {
                writer.Write("<a href=\"#\" title=\"Close\" onclick=\"document.getElementById('" + id + "').style.display='none';return false;\" " +
                    "style=\"position:absolute;right:6px;top:2px;text-decoration:none;font:bold 18px sans-serif;color:#444\">&#215;</a>");
            }
            writer.Write("<iframe src=\"" + System.Web.HttpUtility.HtmlAttributeEncode(ContentUrl != null && ContentUrl.StartsWith("~") ? ResolveUrl(ContentUrl) : ContentUrl) +
                "\" style=\"border:0;width:100%;height:100%\" frameborder=\"0\"></iframe></div></div>");
            if (EnableClientSideAPI && !string.IsNullOrEmpty(ClientInstanceName))
            {
                writer.Write("<script type=\"text/javascript\">var " + ClientInstanceName + "={Show:function(){document.getElementById('" + id +
                    "').style.display='block';},Hide:function(){document.getElementById('" + id + "').style.display='none';}};</script>");
            }
        }
    }
}
