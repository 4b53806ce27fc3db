using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class BTFormatSelect : CulturePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // instantiate the bartender processes
        Config config = (Config)Application["Config"];
        // Without a loaded Config, this falls back to 3 engine processes and a document cache
        // limit of 20.
        int btProcesses = config == null ? 3 : config.NumBtProcesses;
        int docCacheLimit = config == null ? 20 : config.DocumentCacheLimit;
        // Runs on every load of the format page, so engine workers start even when this is the
        // first page a user opens.
        Common.InitializeBarTenderProcessesForPage(Response, Session, Application, btProcesses, docCacheLimit);
        
        // Title
        Title = Resources.resource.FormatPageTitle;

        // hide the site admin link if it's on a mobile browser
        Common.HideSiteAdministrationLink(form1, divAdmin, Request.Browser.IsMobileDevice || Request.UserAgent.Contains("BlackBerry"));      

        Common.SetVersion(lblVersion);

		//register the startup client script that sizes the content area to the window
        Page.ClientScript.RegisterStartupScript(this.GetType(),
        "FooterResizeScript", "UpdateWindowSize(148, 'content', false); window.onresize=function(){UpdateWindowSize(148, 'content', false);};", true);
    }
}
