/*
 * Answers client-side form posts with plain text instead of a rendered page. The first form field
 * present picks the action: client printers with models, client printers without models, a
 * friendly-name match, or a one-time print flag check. The response buffer is cleared first so
 * only that text is returned. Any printer list used comes from a per-session cache built on first
 * use.
 */
using System;
using System.Web.UI;

public partial class printers : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // clear the text buffer
        Response.Clear();

        string printer_w_model = Request.Form.Get("clientPrinterString");
        string printer_wo_model = Request.Form.Get("clientPrinterStringWithoutModels");
        string canPrint = Request.Form.Get("canPrint");
        string compatibleModel = Request.Form.Get("findCompatibleModelNameFromPrinterName");
        PrinterList printers;
        Config config;
        string friendlyPrinterNameText;

        // check to see if posted variable is a request
        if (printer_w_model != null)
        {
            // Any exception, such as a null list when no config is loaded, is caught and turned
            // into an empty response.
            try
            {
                // try to initialize the data objects
                config = (Config)Application["Config"];
                printers = GetPrinterList();

                printers.SetClientPrintersWithModels(printer_w_model, config);

                Response.Write(printers.GetClientPrinterString());
            }
            catch
            { Response.Write(""); }
        }
        else if (printer_wo_model != null)
        {
            try
            {
                // try to initialize the data objects
                config = (Config)Application["Config"];
                printers = GetPrinterList();

                printers.SetClientPrintersWithoutModels(printer_wo_model, config);

                Response.Write(printers.GetClientPrinterString());
            }
            catch
            {      
                Response.Write("");     
            }
        }
        else if(compatibleModel != null)
        {
            config = (Config)Application["Config"];
            printers = GetPrinterList();
            friendlyPrinterNameText = Request.Form.Get("printers");
                
            Response.Write(printers.FindMatchingFriendlyName(compatibleModel, friendlyPrinterNameText, config));
        }
        else if (canPrint != null)
        {
            // Writes True or False for the session flag keyed by the canPrint value, then clears
            // the flag so a later check for the same key reports False.
            Response.Write(Session["Print" + canPrint] != null);
            Session["Print" + canPrint] = null;
        }
    }
    
    /// <summary>
    /// Returns the session's cached list, creating and storing one on first use; it returns null
    /// when application state holds no config.
    /// </summary>
    private PrinterList GetPrinterList() 
    {
        // try to get the printer list from the session
        PrinterList printers = (PrinterList)Session["PrinterList"];

        // if one doesn't exist already, get it and store it
        if(printers == null)
        {
            Config config = (Config)Application["Config"];

            if (config != null)
            {
                printers = new PrinterList(config);
                Session["PrinterList"] = printers;
            }
        }

        return printers;
    }
}
