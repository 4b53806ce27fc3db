using System;
using System.Web;

/// <summary>The application class of Global.asax: the settings and the per-session preview counter.</summary>
public class Global : HttpApplication
{
    protected void Application_Start(object sender, EventArgs e)
    {
        Application["Config"] = new Config();
    }

    protected void Session_Start(object sender, EventArgs e)
    {
        Session["nPreviewNum"] = 0;
    }
}

namespace ASP
{
    /// <summary>The name the controls give the application instance.</summary>
    public class global_asax : Global
    {
    }
}
