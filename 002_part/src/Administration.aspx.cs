using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// The class for handling events for the Administration.aspx page.
/// </summary>
public partial class BTAdmin : CulturePage
{
    /// <summary>
    /// The event that is called when the page is loaded.
    /// </summary>
    /// <param name="sender">Object that initiated the event</param>
    /// <param name="e">Event data</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // instantiate the bartender processes
        Config config = (Config)Application["Config"];
        // Same fallbacks as the other pages: 3 processes and 20 cached documents when Config is
        // absent.
        int btProcesses = config == null ? 3 : config.NumBtProcesses;
        int docCacheLimit = config == null ? 20 : config.DocumentCacheLimit;
        // The admin page starts the workers too, so opening it first still brings the engine up.
        Common.InitializeBarTenderProcessesForPage(Response, Session, Application, btProcesses, docCacheLimit);

        // page title
        Page.Title = Resources.resource.AdminPageTitle;

        Common.SetVersion(lblVersion);

        // The demo notice shows only when the DemoAdmin setting is exactly "on". A missing setting
        // hides it.
        lblDemoMode.Visible = ConfigurationManager.AppSettings["DemoAdmin"] == "on";

		//register the startup client script that sizes the content area to the window
        Page.ClientScript.RegisterStartupScript(this.GetType(), "FooterResizeScript", "UpdateWindowSize(148, 'content', false); window.onresize=function(){UpdateWindowSize(148, 'content', false);};", true);
    }
}
