/*
 * Shows pending error text from the session and then the application, with a fallback message when
 * both are empty, and clears both stores so each message is shown once. A showLink=false query
 * value hides the return link.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

//Error page for displaying user friendly error messages.
public partial class Error : CulturePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // hide the site admin link if it's on a mobile browser
        Common.HideSiteAdministrationLink(form1, divAdmin, Request.Browser.IsMobileDevice || Request.UserAgent.Contains("BlackBerry"));      

        Page.Title = Resources.resource.ErrorPageTitle;
        lblErrorText.Text = (string)Session["ErrorString"];

        if (Application["ErrorString"] != null)
            lblErrorText.Text += (string)Application["ErrorString"];

        if(lblErrorText.Text.Length < 1)
            lblErrorText.Text = "No Errors.";

        if(Request.QueryString.Get("showLink") == "false")
            hlReturn.Visible = false;

        // Clearing here means a later visit with no new errors shows the fallback message instead
        // of repeating an old one.
        Application["ErrorString"] = null;
        Session["ErrorString"] = null;

        Common.SetVersion(lblVersion);

        lblDemoMode.Visible = ConfigurationManager.AppSettings["DemoAdmin"] == "on";
    }
}
