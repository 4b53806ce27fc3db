using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// The printing panel's options for client printing: the queue of a client printer and the port of a
/// direct-to-port model. The print client's script fills both lists, so their values are read as posted.
/// </summary>
public class PrintOptionsPanel : UserControl
{
    public enum OptionVisibility
    {
        VisibleNone,
        VisibleIPorPortPrinterList,
        VisibleIPorPortPanel,
        VisibleIPorPortPath
    }

    protected HtmlGenericControl divOptions;
    protected HtmlTableRow rowQueue;
    protected HtmlTableRow rowPort;
    protected DropDownList _printerQueueList;
    protected DropDownList _printerPortList;

    public Control PrinterQueueControl
    {
        get { return _printerQueueList; }
    }

    public DropDownList PrinterPortControl
    {
        get { return _printerPortList; }
    }

    public Control Panel
    {
        get { return divOptions; }
    }

    public Control PrinterPortRow
    {
        get { return rowPort; }
    }

    public Control PrinterQueueRow
    {
        get { return rowQueue; }
    }

    /// <summary>The client printer the options belong to.</summary>
    public string ClientPrinterName { get; set; }

    /// <summary>The queue last used with the client printer (cookie WPS_PrinterQueue).</summary>
    public string QueueCookie
    {
        get
        {
            HttpCookie cookie = Request.Cookies["WPS_PrinterQueue"];
            return cookie == null || ClientPrinterName == null ? null : HttpUtility.UrlDecode(cookie.Values[ClientPrinterName]);
        }
    }

    /// <summary>The posted port.</summary>
    public string Port
    {
        get { return Request.Form[_printerPortList.UniqueID] ?? ""; }
    }

    /// <summary>The posted queue.</summary>
    public string Queue
    {
        get { return Request.Form[_printerQueueList.UniqueID] ?? ""; }
    }

    /// <summary>Shows the options of a print: those of a client print, none for a server print; keeps the queue used.</summary>
    public void OnPrint(bool client, bool toPort)
    {
        ShowOptions(!client ? OptionVisibility.VisibleNone : toPort ? OptionVisibility.VisibleIPorPortPrinterList : OptionVisibility.VisibleIPorPortPanel);
        if (client && !toPort && Queue.Length > 0 && !string.IsNullOrEmpty(ClientPrinterName))
        {
            HttpCookie cookie = Request.Cookies["WPS_PrinterQueue"] ?? new HttpCookie("WPS_PrinterQueue");
            cookie.Values[ClientPrinterName] = Queue;
            cookie.Expires = DateTime.Now.AddYears(1);
            Response.Cookies.Add(cookie);
        }
    }

    /// <summary>A port print needs a port.</summary>
    public bool Validate(ref string errorMessage)
    {
        if (Port.Length > 0 && Port != Resources.resource.PortUnknown)
            return true;
        errorMessage = Resources.resource.Error_NoClientPortsFound;
        return false;
    }

    public void ShowPanel(bool show)
    {
        divOptions.Style["display"] = show ? "block" : "none";
    }

    public void ShowOptions(OptionVisibility visibility)
    {
        ShowPanel(visibility != OptionVisibility.VisibleNone);
        rowPort.Style["display"] = visibility == OptionVisibility.VisibleIPorPortPrinterList ? "" : "none";
        rowQueue.Style["display"] = visibility == OptionVisibility.VisibleIPorPortPanel ? "" : "none";
    }
}
