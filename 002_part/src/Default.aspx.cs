using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Entry-point for the user interface of the web client.  Handles events to switch between pages and to reset the state of the application.
/// </summary>
public partial class _Default : CulturePage
{
    /// <summary>
    /// Called on each post back of the page.  In this default page, the status is only set to false, meaning that there is no active 
    /// process running.
    /// </summary>
    /// <param name="sender">Object that initiated the event</param>
    /// <param name="e">Event data</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // instantiate the bartender processes
        Config config = (Config)Application["Config"];
        // When no Config is in application state, 3 engine processes and a cache limit of 20
        // documents are used.
        int btProcesses = config == null ? 3 : config.NumBtProcesses;
        int docCacheLimit = config == null ? 20 : config.DocumentCacheLimit;
        // The data entry page starts the engine workers itself, so they exist when users arrive
        // here directly.
        Common.InitializeBarTenderProcessesForPage(Response, Session, Application, btProcesses, docCacheLimit);

        // Title
        Title = Resources.resource.DataEntryPageTitle;

        // hide the site admin link if it's on a mobile browser
        Common.HideSiteAdministrationLink(form1, divAdmin, Request.Browser.IsMobileDevice || Request.UserAgent.Contains("BlackBerry"));      

        // Version label is filled on every load, including postbacks.
        Common.SetVersion(lblVersion);
    }
}
