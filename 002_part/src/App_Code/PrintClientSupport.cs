using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>The browser print client (an ActiveX control or a Java applet) that client printing needs.</summary>
public static class PrintClientSupport
{
    public static PrintClientType GetPrintClientType(Config config, HttpRequest request)
    {
        return config.PrintClient;
    }

    /// <summary>Whether the browser can run the print client of that type.</summary>
    public static bool SupportsPrintClient(HttpRequest request, PrintClientType type)
    {
        if (type == PrintClientType.ActiveX)
            return request.Browser.ActiveXControls || (request.UserAgent ?? "").ToLowerInvariant().Contains("trident");
        return type == PrintClientType.Java && request.Browser.JavaApplets;
    }

    /// <summary>Puts the print client's object into the page; the browser loads it from the site.</summary>
    public static void CreatePrintClientControl(PrintClientType type, PlaceHolder placeHolder, string rootUrl)
    {
        string codebase = HttpUtility.HtmlAttributeEncode(rootUrl + "PrintClient/");
        placeHolder.Controls.Add(new LiteralControl(type == PrintClientType.Java
            ? "<applet id=\"PrintClient\" code=\"PrintClient.class\" codebase=\"" + codebase + "\" width=\"1\" height=\"1\"></applet>"
            : "<object id=\"PrintClient\" codebase=\"" + codebase + "PrintClient.cab\" width=\"1\" height=\"1\"></object>"));
    }
}
