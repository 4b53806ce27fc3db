/*
 * Drives a web panel where the user picks a printer for the current label format and prints it or
 * previews it. The print work runs through the print server's task queue. Page_Load works out from
 * the config and the browser which routes apply: server printers, client printing through ActiveX
 * or Java, direct to a port, or PDF. It then fills the printer drop-down, exposes hidden fields
 * and resource strings to the client scripts, and calls Print when the client has set the print
 * request flag. Print and GetPrintPreviewPopup read the posted selection through
 * GetAndValidatePrinterItem, write the chosen printer into the format held by CurrentFormatDoc and
 * queue a task. Results reach the browser as error text, hidden field values and startup scripts.
 * The selection is kept in session and cookies so DeterminePrinter can preselect it on the next
 * load.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.BarTender.PrintServer;
using System.Drawing;
using BarTenderPrintClientWPS;
using System.IO;
using Seagull.Repository;
using ACRODISTXLib;
using DevExpress.Web.ASPxPopupControl;
using DevExpress.Web.ASPxEditors;


public class PrintingPanel : PanelControl
{
    /// <summary>
    /// These hidden fields carry values both ways between server and browser. Page_Load passes most
    /// of them to Common.CreateJavaScriptControlName for the client print scripts. Examples are the
    /// print data PrintToClient returns in hfPrinterCode, the license the client posts in
    /// hfPrintLicense, and the flags hfPrintRequest and hfPrintButtonPressed.
    /// </summary>
    protected HiddenField hfPrinterCode;
    protected HiddenField hfPrintLicense;
    protected HiddenField hfRuntimeDownloadFailed;
    protected HiddenField hfLastPrinter;
    protected HiddenField hfLastPrintQueue;
    protected HiddenField hfPrintButtonPressed;
    protected HiddenField hfPrintPreviewButtonPressed;
    protected HiddenField hfPrintRequest;
    protected HiddenField hfPDFRedirectURL;
    protected HiddenField hfUnknown;
    protected HiddenField hfPrintConfirmation;
    protected HiddenField hfWindowSize;
    protected Label Label1;
    protected Label printerLabel;
    protected DropDownList lstPrinter;
    protected PrintOptionsPanel _printOptionsPanel;
    protected Label Label2;
    protected HtmlGenericControl divQuantitySubheading;
    protected Label lblIdenticalCopiesPrompt;
    protected ASPxSpinEdit numCopiesSpinner;
    protected HtmlTableRow divNumCopies;
    protected Label Label10;
    protected ASPxSpinEdit numSerializedCopiesSpinner;
    protected HtmlTableRow divNumSerializedCopies;
    protected HtmlGenericControl divPrintOptions;

    protected int m_nNumCopies;
    protected int m_nNumSerializedCopies;
    private string m_errorURL;
    /// <summary>
    /// Holds the selected printer as a newline-separated string: the printer name first, then
    /// optionally the method and a port or server printer. It may also be a bare name.
    /// DeterminePrinter fills it. UpdateFormatDoc and Page_Load use only its first line as the
    /// printer name.
    /// </summary>
    private string m_formatPrinter; //optional
    /// <summary>
    /// Loaded from application state by RefreshPrinterList, which Page_Load calls before it reads
    /// any config flag. SetSaveSettingsOnTask reads this field directly and does not load it.
    /// </summary>
    private Config m_config;
    /// <summary>
    /// CancelPrinting sets this flag. Once it is set, IsPrintButtonPressed and
    /// IsPrintPreviewButtonPressed return false, and Print and GetPrintPreviewPopup only write the
    /// empty OnPagePrint stub.
    /// </summary>
    private bool m_cancelPrint = false;
    private bool m_disablePrinting = false;
    /// <summary>
    /// Set on the first real call to Print, so that later calls on the same control instance print
    /// nothing.
    /// </summary>
    private bool m_printed = false;

    //Profile object
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    //ApplicationInstance object
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public delegate void OnPrintingCompleteHandler(object sender, EventArgs e);
    /// <summary>
    /// Raised at the end of Print once a print method case has run, even if that method reported an
    /// error. The early returns in Print skip it.
    /// </summary>
    public event OnPrintingCompleteHandler EventPrintComplete;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Exposes these hidden fields to the client scripts. hfUnknown then receives the localized
        // unknown-port text, which the scripts can read.
        Common.CreateJavaScriptControlName(Page, GetType(), hfPrinterCode);
        Common.CreateJavaScriptControlName(Page, GetType(), hfPrintLicense); 
        Common.CreateJavaScriptControlName(Page, GetType(), hfUnknown);
        Common.CreateJavaScriptControlName(Page, GetType(), hfPrintButtonPressed);
        Common.CreateJavaScriptControlName(Page, GetType(), hfPrintPreviewButtonPressed);
        Common.CreateJavaScriptControlName(Page, GetType(), hfPrintRequest);
        Common.CreateJavaScriptControlName(Page, GetType(), hfLastPrintQueue);
        Common.CreateJavaScriptControlName(Page, GetType(), hfWindowSize);
        Common.CreateJavaScriptControlName(Page, GetType(), hfPrintConfirmation);
        hfUnknown.Value = Resources.resource.PortUnknown;

        //Grab Printerlist
        PrinterList printerList = RefreshPrinterList();

        //Detect Support any Client printing
        PrintClientType printClientType = PrintClientSupport.GetPrintClientType(m_config, Request);

        // ActiveX counts as supported when the configured client type is ActiveX and the browser
        // reports ActiveX controls. It also counts as supported for any user agent containing
        // "trident", whatever client type is configured.
        bool hasActiveXSupport = ((printClientType == PrintClientType.ActiveX) && Request.Browser.ActiveXControls) ||
                                    Request.UserAgent.ToLowerInvariant().Contains("trident");

        // Java support needs the configured client type to be Java and the browser to report
        // applet support.
        bool hasJavaSupport = (printClientType == PrintClientType.Java) && Request.Browser.JavaApplets;
    

        //No printing support from these systems.
        bool bRestrictedBrowser = Request.Browser.IsMobileDevice ||
            Request.UserAgent.Contains("BlackBerry");

        // This is true only for Chrome user agents without "Win", so Chrome on Windows is not
        // excluded by this flag.
        bool bChrome = !Request.UserAgent.Contains("Win") && Request.UserAgent.Contains("Chrome");

        // Opera desktop AND Opera mobile browser
        bool bOpera = Request.UserAgent.Contains("Opera");

        bool hasClientModelsEnabled = m_config.HasClientModelsEnabled;
        // This is true when the config allows the client's other printers.
        bool hasOtherClientPrintersEnabled = m_config.HasClientPrinters;

        // Client printing and direct-to-port printing count as enabled only when at least one
        // client model or the other client printers are enabled in the config.
        bool bClientPrintEnabled = m_config.IsClientPrintEnabled &&
            (hasClientModelsEnabled || hasOtherClientPrintersEnabled);


        bool bDirectPortEnabled = m_config.IsDirectPortEnabled &&
            (hasClientModelsEnabled || hasOtherClientPrintersEnabled);


        bool bPdfEnabled = m_config.IsPDFEnabled;

        
        // Client printing needs an ActiveX or Java runtime in a browser that is not mobile,
        // BlackBerry, Opera or non-Windows Chrome, plus at least one of client, direct-port or PDF
        // printing. The statement after this one then also makes it true whenever the other client
        // printers are enabled.
        bool bCanClientPrint = (hasActiveXSupport || hasJavaSupport) && (
            !bRestrictedBrowser && !bOpera && !bChrome && (bClientPrintEnabled || bDirectPortEnabled || bPdfEnabled));


        bool bPrintPressed = this.IsPrintButtonPressed;
        bool bPrintPreviewPressed = this.IsPrintPreviewButtonPressed;

        //You can always print with ServerPrintEnabled so add to this the client check.
        //Set the return
        bCanClientPrint = bCanClientPrint || hasOtherClientPrintersEnabled;

        //Register the client and server printers to javascript (ClientPrintCommon.js as of time of writing) 
        Common.CreateJavaScriptControlName(Page, GetType(), lstPrinter);
        Common.CreateJavaScriptControlName(Page, GetType(), hfRuntimeDownloadFailed);
        Common.CreateJavaScriptControlName(Page, GetType(), _printOptionsPanel.PrinterQueueControl);
        Common.CreateJavaScriptControlName(Page, GetType(), _printOptionsPanel.PrinterPortControl);
        Common.CreateJavaScriptControlName(Page, GetType(), _printOptionsPanel.Panel);
        Common.CreateJavaScriptControlName(Page, GetType(), _printOptionsPanel.PrinterPortRow);
        Common.CreateJavaScriptControlName(Page, GetType(), _printOptionsPanel.PrinterQueueRow);
        // The shared client script is included on every load. The ActiveX or Java script is added
        // below only on the client printing path.
        Page.ClientScript.RegisterClientScriptInclude(GetType(), "IncludeClientPrintCommon","./javascript/ClientPrintCommon.js");

        
        //Client specific registers handled here.
        if (bCanClientPrint && hfRuntimeDownloadFailed.Value != "true")
        {
            // The startup script calls OnPageLoad at once and defines OnPageRun. OnPageRun asks
            // for client printers, passing whether client printing is enabled, and for client
            // ports. On a postback where the print button was pressed, it also calls OnPagePrint.
            StringBuilder sbOnPageLoad = new StringBuilder();
            //Client Supports Active X Printing.
            if (printClientType == PrintClientType.ActiveX)
                Page.ClientScript.RegisterClientScriptInclude(GetType(), "IncludeClientPrintActiveX","./javascript/ClientPrintActiveX.js");
            else if (printClientType == PrintClientType.Java)
                Page.ClientScript.RegisterClientScriptInclude(GetType(), "IncludeClientPrintJava","./javascript/ClientPrintJava.js");

            sbOnPageLoad.Append("OnPageLoad();\n");

            sbOnPageLoad.Append("function OnPageRun() {");
            // bool.ToString gives "True" or "False", so lowering it yields a JavaScript literal.
            // For example, OnGetClientPrinters(true);.
            string sOnGetClientPrinters = string.Format("OnGetClientPrinters({0});", bClientPrintEnabled.ToString().ToLower());
            sbOnPageLoad.Append(sOnGetClientPrinters);

            // attach javascript events
            string sOnPrinterChange = string.Format("OnPrinterChange(getElement(lstPrinterId).value,{0}, true);",
                hasActiveXSupport.ToString().ToLower());
            // The handler passes the selected value and whether ActiveX is supported, as a
            // JavaScript boolean, each time the selection changes.
            this.lstPrinter.Attributes.Add("onChange", sOnPrinterChange);

            string sOnShowHideTcpPanel = string.Format("OnShowHideTcpPanel(getElement(_printerPortListId));",
                                            new object[0]);

            // Changing the port list shows or hides the TCP panel through the client script.
            this._printOptionsPanel.PrinterPortControl.Attributes.Add("onChange", sOnShowHideTcpPanel);
            //attach javascript events - END
            
            {
                sbOnPageLoad.Append("OnPageGetClientPorts();");
            }

            // OnPagePrint itself is defined by the "DoPrint" startup script. That is either the
            // empty stub or the real call that PrintToClient writes after a successful print to
            // file.
            if (Page.IsPostBack && bPrintPressed)
                sbOnPageLoad.Append("OnPagePrint();");
            

            sbOnPageLoad.Append("}\n");
            Page.ClientScript.RegisterStartupScript(GetType(), "OnPageLoad", sbOnPageLoad.ToString(), true);
        }
        else
        {
            // A failed runtime download is reported only when client printing would otherwise be
            // available. In every other case the options panel is hidden and the change handler is
            // told there is no ActiveX.
            if (bCanClientPrint && (hfRuntimeDownloadFailed.Value == "true"))
            {
                SetPrintError(Resources.resource.Error_RuntimeDownloadFailed, false);
            }
            else
            {
                this._printOptionsPanel.Visible = false;
                
                string sOnPrinterChange = string.Format("OnPrinterChange(getElement(lstPrinterId).value, false, true);",
                    new object[0]);
                
                this.lstPrinter.Attributes.Add("onChange", sOnPrinterChange);
                Page.ClientScript.RegisterStartupScript(GetType(), "OnPageLoad", "OnPageLoad();", true);
            }
        }

        // DeterminePrinter runs only if no earlier call in this request, such as UpdateFormatDoc,
        // has already chosen a printer.
        if (string.IsNullOrEmpty(m_formatPrinter))
            DeterminePrinter();

        // The last printer goes to the client on every load, so the printer of a print stays chosen.
        if (!string.IsNullOrEmpty(m_formatPrinter))
        {
            Common.CreateJavaScriptControlName(Page, GetType(), hfLastPrinter);
            hfLastPrinter.Value = m_formatPrinter;
            // Only the first line of the selection is the printer name. For example,
            // "Model1\r\nclient\r\nport" gives "Model1".
            _printOptionsPanel.ClientPrinterName = m_formatPrinter.Split('\r', '\n')[0];
            
            if (bCanClientPrint && printClientType == PrintClientType.Java)
            {
                Common.CreateJavaScriptControlName(Page, GetType(), hfLastPrintQueue);
                // For Java clients, the queue remembered by the options panel is handed to the
                // client so the same queue can be selected again.
                string strQueue = _printOptionsPanel.QueueCookie;
                if (!string.IsNullOrEmpty(strQueue))
                    hfLastPrintQueue.Value = _printOptionsPanel.QueueCookie;
            }
        }

        //Add it all together.
        
        if (!Page.IsPostBack || hasOtherClientPrintersEnabled)
        {
            //Add printers to the list (if any)
            lstPrinter.Items.Clear();

            // The list is rebuilt on the first load and on every load where the other client
            // printers are enabled. On other postbacks the items from the previous request are
            // kept.
            bool bPrinterServerEnabled = m_config.IsServerPrintEnabled;
            // Direct-port and client printers count only when client printing is possible at all.
            // PDF depends only on its config flag and the browser not being restricted.
            bool bPrinterDirectEnabled = (bCanClientPrint ? bDirectPortEnabled : false);
            bool bJavaPrintingSupport = bCanClientPrint && (bClientPrintEnabled == true)
                && (printClientType == PrintClientType.Java);
            bool bPrinterClientEnabled = (bCanClientPrint ? bClientPrintEnabled : false);
            bool bPrinterPDFEnabled = m_config.IsPDFEnabled && !bRestrictedBrowser;
            
            //To keep printers with the same name from looking the same to the user (in most cases)
            //we need to add a suffix to the printer names.
            //This mostly happens when more than one printing support optiion is mixed 
            bool bAddSuffixPrinterNames = false;
            // This counts the printer sources that are active. For example, with server printing
            // and direct-to-port both on, the count is 2, so server printers get the
            // standard-printer suffix and port entries the direct-to-port suffix, and the same
            // name from two sources can be told apart.
            int nCountPrinterSources = 0;
            if (bPrinterServerEnabled) nCountPrinterSources++;
            if (bPrinterDirectEnabled) nCountPrinterSources++;
            if (bPrinterClientEnabled || bJavaPrintingSupport) nCountPrinterSources++;

            if (nCountPrinterSources >= 2)
            {
                bAddSuffixPrinterNames = true;
                if (!bPrinterDirectEnabled && !bJavaPrintingSupport && !bPrinterClientEnabled)
                    bAddSuffixPrinterNames = false;
            }
            
            
            // Items are appended in this order: server printers, direct-port models, Java client
            // models, then the PDF entry.
            if (bPrinterServerEnabled)
                PrinterListControl_FillWithServerPrinter(m_config, printerList, bAddSuffixPrinterNames);

            if (bPrinterDirectEnabled)
                PrinterListControl_FillDirectToPortPrinters(m_config, bAddSuffixPrinterNames);

            if (bJavaPrintingSupport)
                PrinterListControl_FillWithClientModels(m_config);


            if (bPrinterPDFEnabled)
                PrinterListControl_FillWithAdobePDF(m_config, printerList, m_formatPrinter);

            
        }


        // Runs on every load after the list is filled. It can hide the list and show an error when
        // the config or the server printers leave nothing to print to.
        ValidatePrintingControl(m_config, bCanClientPrint, printerList);
       



        // Each localized message is exposed under a script-visible name so the client scripts can
        // show it without a round trip.
        Common.CreateJavaScriptResourceString(Page, GetType(), "PrintSpooled", Resources.resource.PrintSpooled);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_SpoolFailed", Resources.resource.Error_SpoolFailed);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_BlankPrintFile", Resources.resource.Error_BlankPrintFile);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoPrinterQueuesFound", Resources.resource.Error_NoPrinterQueuesFound);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoPrinterSelected", Resources.resource.Error_NoPrinterSelected);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoPrintersEnabledOrFound", Resources.resource.Error_NoPrintersEnabledOrFound);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoClientPrintersFound", Resources.resource.Error_NoClientPrintersFound);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoClientPortsFound", Resources.resource.Error_NoClientPortsFound);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_InternetPrintingDisabledActiveX", Resources.resource.Error_InternetPrintingDisabledActiveX);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_InternetPrintingDisabledJava", Resources.resource.Error_InternetPrintingDisabledJava);
        Common.CreateJavaScriptResourceString(Page, GetType(), "InstallJava", Resources.resource.InstallJava);
        Common.CreateJavaScriptResourceString(Page, GetType(), "SelectQueue", Resources.resource.SelectQueue);
        Common.CreateJavaScriptResourceString(Page, GetType(), "SelectPrinterQueue", Resources.resource.SelectPrinterQueue);

        // The client receives "True" or "False" from bool.ToString.
        hfPrintConfirmation.Value = m_config.ShowPrintConfirmation.ToString();

        AddMobileSpacer();

        // The flag is compared case-insensitively and reset before printing. The next postback
        // therefore prints again only if the client sets the flag again.
        if (hfPrintRequest.Value.ToLowerInvariant() == "true")
        {
            hfPrintRequest.Value = "false";
            Print();
        }

        Page.ClientScript.RegisterStartupScript(GetType(), "windowSize", "UpdateWindowSize(118, 'content', true);window.onresize=function(){UpdateWindowSize(118, 'content', true);};", true);
    }

    //This is for if this user control is used for mobile access, where we need to redirect with timeout
    public string ErrorURL
    {
        get { return m_errorURL; }
        set { m_errorURL = value; }
    }

    public bool DisablePrinting
    {
        set { m_disablePrinting = value; }
        get { return m_disablePrinting; }
    }

    public int NumberOfCopies
    {
        get { return m_nNumCopies; }
        set { m_nNumCopies = value; }
    }

    public int NumberOfSerializedCopies
    {
        get { return m_nNumSerializedCopies; }
        set { m_nNumSerializedCopies = value; }
    }

    public bool IsPrintButtonPressed
    {
        // Requires the exact lowercase value "true" from the client and no cancellation. Any other
        // value, including "True", reads as not pressed.
        get { return (hfPrintButtonPressed.Value == "true" && m_cancelPrint == false); }
    }

    public bool IsPrintPreviewButtonPressed
    {
        get { return (hfPrintPreviewButtonPressed.Value == "true" && m_cancelPrint == false); }
    }

    //Method for performing a print, can be called directly programmatically
    public void Print()
    {
        // The stub keeps a client call to OnPagePrint harmless when printing is disabled or
        // cancelled, and a second call in the same request prints nothing more.
        if(m_disablePrinting || m_cancelPrint || m_printed)
        {
            // The stub makes any client call to OnPagePrint do nothing for this response.
            WriteOnPagePrintStub();
            return;
        }

        // Set before validation, so even a selection that fails validation blocks a second print
        // on the same instance.
        m_printed = true;

        // On a missing or invalid selection, GetAndValidatePrinterItem has already set the error
        // and written the stub, so the method just returns.
        PrinterItem printerItem = GetAndValidatePrinterItem();

        //NOTE: Either the printer has not been set or the PrinterOptions has not return valid

        if (printerItem == null)
            return;

        // The config is read again from application state here rather than from m_config. If it is
        // absent, only the stub is written.
        Config config = (Config)Application["Config"];
        if (config == null)
        {
            WriteOnPagePrintStub();
            return;
        }

        // The configured virtual folders are mapped to physical paths for the temporary print
        // files and for the thumbnails.
        String tempPath = Server.MapPath(config.TempFolder);
        String thumbnailPath = Server.MapPath(config.ThumbnailFolder);

        // Each case prints in its own way: through the server queue, to a file for the client to
        // send, or to a PostScript file converted to PDF. A method outside these three cases
        // prints nothing, but the completion event is still raised.
        switch (printerItem.PrintMethod)
        {
            case PrintMethod.BarTender:
                
                _printOptionsPanel.OnPrint(false, false);
                
                LabelFormat lf = CurrentFormatDoc.Get();

                if (lf == null)
                {
                    SetPrintError(Resources.resource.Error_BarTenderPrint, false);
                    return;
                }

                // Records whether the format was already modified before the printer settings are
                // changed.
                bool isModified = lf.IsModified;

                lf.PrintSetup.PrinterName = printerItem.PrinterName;
                lf.PrintSetup.PrintToFile = false;
                lf.PrintSetup.PrintToFileName = lf.Directory;

                // Setting the printer fields can mark the format as modified. When it was clean
                // before, the flag is cleared again, so a printer change alone does not trigger
                // the save-if-changed condition or the thumbnail rebuild below.
                if (!isModified && lf.IsModified)
                    lf.IsModified = false;

                PrintLabelFormatTask printLabelFormatTask = new PrintLabelFormatTask(lf);

                // With document caching on, the format stays open on the print server after the
                // task, so later requests can reuse it.
                if (config.DocumentCachingEnabled)
                    printLabelFormatTask.CloseFormatAfterCompletion = false;

                SetSaveSettingsOnTask(printLabelFormatTask);

                // Blocks until the queued task finishes or the task timeout passes. The result is
                // read from the task's Status below.
                Seagull.BarTender.PrintServer.TaskStatus taskStatus = TaskServerPrint(printLabelFormatTask);

                // The thumbnail is rebuilt if the format was modified either before printing or by
                // the print task itself, for example by a save of serial numbers.
                if (isModified || printLabelFormatTask.LabelFormat.IsModified)
                    RegenerateThumbnail(printLabelFormatTask.LabelFormat, config, thumbnailPath);

                // The task's format is stored back as the current format so that later requests
                // see its state after printing.
                CurrentFormatDoc.Set(printLabelFormatTask.LabelFormat);

                ReportPrintMessages(printLabelFormatTask, false);

                string localPrinterQueue = printLabelFormatTask.LabelFormat.PrintSetup.PrinterName;

                // The session entry is keyed by "Print" plus the queue name and holds that name.
                // For example, queue "Q1" is stored under "PrintQ1".
                Session["Print" + localPrinterQueue] = localPrinterQueue;

                // Only a successful task tells the client which server queue was used. The queue
                // name is escaped for the JavaScript string.
                if (printLabelFormatTask.Status == Seagull.BarTender.PrintServer.TaskStatus.Successful)
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "AlertPrintSuccess",
                        "OnNotifyServerPrint(\"" + Common.JavascriptEscape(localPrinterQueue) + "\");", true);
                }
                // Server printing has nothing for the client to send, so OnPagePrint becomes a
                // no-op.
                WriteOnPagePrintStub();
                break;

            case PrintMethod.ClientPrinters:

                Boolean printToPort = printerItem.PrintToPort;

                //We call GetServerPrinterName to account for if the ClientType is BarTender ActiveX.
                //in these cases the printer value is the model name not queue. (could be port depending on printToPort)
                string serverPrinter = GetServerPrinterName(config, printToPort,
                    printToPort ? printerItem.PrinterName : printerItem.ServerPrinter);
                
                // For a port print, the client target is the port typed in the options panel.
                // Otherwise it is the selected printer name. The queue always comes from the
                // panel.
                string theClientPrinterNameOrPort = printToPort ? _printOptionsPanel.Port : printerItem.PrinterName;
                string theClientPrinterName = printerItem.PrinterName;
                string theClientPrinterQueueName = _printOptionsPanel.Queue;
                
                
                // GetServerPrinterName returns empty when the client type is neither ActiveX nor
                // Java, or when the session's printer list has no friendly name for the model.
                if (string.IsNullOrEmpty(serverPrinter))
                {
                    SetPrintError(Resources.resource.Error_NoPrinterSelected + "<BR /> <BR />", false);
                    // Could not print
                    WriteOnPagePrintStub();
                    return;
                }

                //This sets up visibility for the option pane for automation mode.
                //at first page load, you can limit Port and ClientPrinter options for
                //clients without a dropdown option.
                _printOptionsPanel.OnPrint(true, printToPort);

                // Prints on the server into a file and hands the print data to the browser. On
                // success it also defines OnPagePrint to send that data to the client printer or
                // port.
                PrintToClient(printToPort, 
                                theClientPrinterNameOrPort,
                                theClientPrinterName,
                                theClientPrinterQueueName,
                                serverPrinter,
                                config,
                                tempPath,
                                thumbnailPath);
                
                // The chosen port is remembered per printer, both in session under the printer
                // name plus "\nSelectedPortName" and in a one-year cookie keyed by printer name.
                if (printToPort)
                {
                    string selectedPortKey = theClientPrinterName + "\nSelectedPortName";
                    Session[selectedPortKey] = theClientPrinterNameOrPort;

                    //for "Port Data (System settings)"

                    HttpCookie selectedPorts = Request.Cookies["WPS_PrinterSelectedPortName"];

                    // The incoming cookie is reused when present, so ports saved for other
                    // printers go back out in the response cookie.
                    if (selectedPorts == null)
                        selectedPorts = new HttpCookie("WPS_PrinterSelectedPortName");
                    {
                        selectedPorts.Values[theClientPrinterName] = theClientPrinterNameOrPort;
                        selectedPorts.Expires = DateTime.Now.AddYears(1);
                        Response.Cookies.Add(selectedPorts);
                    }

                }
                
                break;

            case PrintMethod.PDF:

                _printOptionsPanel.OnPrint(true, false);
               
                //** the default port will be set for the PDF model
                serverPrinter = GetServerPrinterName(config, printerItem.PrintToPort, printerItem.ServerPrinter);
                PrintPDF(config, serverPrinter, tempPath, thumbnailPath);
                WriteOnPagePrintStub();
                break;
        }

        // Handlers run after any of the three print methods, including ones that only reported an
        // error.
        if(EventPrintComplete != null)
            EventPrintComplete(this, new EventArgs());
    }


    /// <summary>
    /// Builds a modal popup that shows preview images for the current format, after writing the
    /// selected printer into the format. It returns null, after setting an error where there is
    /// one, when printing is disabled or cancelled, the config or format is missing, the selection
    /// is invalid, or the preview task fails.
    /// </summary>
    public ASPxPopupControl GetPrintPreviewPopup()
    {
        if (m_disablePrinting || m_cancelPrint)
        {
            WriteOnPagePrintStub();
            return null;
        }
        Config config = (Config)Application["Config"];
        if (config == null)
        {
            WriteOnPagePrintStub();
            return null;
        }
        
        LabelFormat formatDoc = this.CurrentFormatDoc.Get();

        if (formatDoc == null)
        {
            SetPrintError(Resources.resource.Error_BarTenderPrint, false);
            WriteOnPagePrintStub();
            return null;
        }
        
        PrinterItem printerItem = GetAndValidatePrinterItem();

        if (printerItem == null)
            return null;

        // Keeps the format's current printer unless one of the cases below maps the selection to
        // another name.
        string serverPrinter = formatDoc.PrintSetup.PrinterName;

        switch (printerItem.PrintMethod)
        {
            case PrintMethod.ClientPrinters:
                // Client selections are mapped the same way Print maps them, so the preview is
                // rendered for the same driver the print would use.
                serverPrinter = GetServerPrinterName(config, printerItem.PrintToPort,
                  printerItem.PrintToPort ? printerItem.PrinterName : printerItem.ServerPrinter);
                break;
            case PrintMethod.PDF:
                serverPrinter = GetServerPrinterName(config, printerItem.PrintToPort, printerItem.ServerPrinter);
                break;

            case PrintMethod.BarTender:
                serverPrinter = printerItem.PrinterName;
                break;
            default:
                break;
        }

        // Client and PDF selections both print through a file, so the options panel is told to
        // treat them as port printers.
        Boolean bPrintToPortPrinter = (printerItem.PrintMethod == PrintMethod.ClientPrinters ||
                                        printerItem.PrintMethod == PrintMethod.PDF);
        
        _printOptionsPanel.OnPrint(bPrintToPortPrinter, printerItem.PrintToPort);
        
        // The modified flag is saved and restored around the printer change for the same reason as
        // in Print.
        bool isModified = formatDoc.IsModified;

        formatDoc.PrintSetup.PrinterName = serverPrinter;

        if (!isModified && formatDoc.IsModified)
            formatDoc.IsModified = false;

        //"123_32c9e956-aed1-4562-a6fb-7754ec7e9e64_1.png"
        string fileName = string.Format("{0}_{1}_", Session.SessionID, CurrentFormatDoc.FormatGUID);
        string outputDirectory = Server.MapPath(config.TempFolder);

        // clean out previews from the cache
        if (Directory.Exists(outputDirectory))
        {
            // Deletes earlier preview images of this session and format. These match the name
            // prefix followed by any page suffix.
            string[] paths = Directory.GetFiles(outputDirectory, fileName + "*");
            try
            {
                foreach (string p in paths)
                {
                    File.Delete(p);
                }
            }
            catch
            {
                //If a file is already open this exception will happen, then
                //we can ignore over these files when deleting.
            }
        }

        // The export task replaces %PageNumber% with each page's number, one PNG per page.
        fileName += "%PageNumber%.png";

        Seagull.BarTender.Print.Resolution resolution = new Seagull.BarTender.Print.Resolution(config.MaxPreviewResolution);
        ExportPrintPreviewToFileTask previewTask = new ExportPrintPreviewToFileTask(formatDoc, outputDirectory, fileName,
            ImageType.PNG, resolution, ColorDepth.ColorDepth24bit, Color.White, true, true, OverwriteOptions.Overwrite);

        // Unlike print tasks, which TaskServerPrint sets to not treat error messages as failure, a
        // preview with error messages counts as failed.
        previewTask.TreatErrorMessagesAsFailure = true;  // Set or clear, depending on the particular case configuration.

        // Generate preview image(s):
        previewTask.PageRange = "1-" + config.MaxNumberOfPrintPreviewImages.ToString();
        
        if (config.DocumentCachingEnabled)
            previewTask.CloseFormatAfterCompletion = false;

        // Waits up to Common.TaskTimeout for the preview images.
        Seagull.BarTender.PrintServer.TaskStatus taskStatus = Common.TaskManager.TaskQueue.QueueTaskAndWait(previewTask, Common.TaskTimeout);
        
        if (previewTask.Status != Seagull.BarTender.PrintServer.TaskStatus.Successful)
        {
            ReportPrintMessages(previewTask, true);
            WriteOnPagePrintStub();
            return null;
        } 

        // The client posts its window size as "WIDTHxHEIGHT". "800x600" gives 800 by 600. A value
        // without exactly one "x" keeps 500 by 500. A part that fails to parse becomes 0, because
        // int.TryParse sets the out value to 0 on failure.
        string[] sizes = hfWindowSize.Value.Split('x');

        int width = 500;
        int height = 500;

        if (sizes.Length == 2)
        {
            int.TryParse(sizes[0], out width);
            int.TryParse(sizes[1], out height);
        }

        ASPxPopupControl printPreviewPopup = new ASPxPopupControl();

        // The popup page gets the format GUID and the URI-escaped base name of the format in its
        // query string.
        printPreviewPopup.ContentUrl = "../PrintPreviewPopup.aspx?FID=" + CurrentFormatDoc.FormatGUID +
            "&Name=" + Common.EscapeURIString(formatDoc.BaseName);
        printPreviewPopup.ContentStyle.Paddings.Padding = Unit.Pixel(0);
        printPreviewPopup.ShowOnPageLoad = true;
        printPreviewPopup.HeaderText = Resources.resource.PrintPreview;
        printPreviewPopup.ShowHeader = false;
        printPreviewPopup.Modal = true;
        printPreviewPopup.CloseAction = DevExpress.Web.ASPxClasses.CloseAction.CloseButton;
        // Enable the use of a client-side API:
        printPreviewPopup.EnableClientSideAPI = true;
        printPreviewPopup.ClientInstanceName = "printPreviewPopup";

        printPreviewPopup.Height = Unit.Pixel(height);
        printPreviewPopup.Width = Unit.Pixel(width);
        printPreviewPopup.MinHeight = Unit.Pixel(200);
        printPreviewPopup.MinWidth = Unit.Pixel(400);
        printPreviewPopup.PopupHorizontalAlign = DevExpress.Web.ASPxClasses.PopupHorizontalAlign.WindowCenter;
        printPreviewPopup.PopupVerticalAlign = DevExpress.Web.ASPxClasses.PopupVerticalAlign.WindowCenter;

        // Pins the page at the top while the modal preview is open.
        Page.ClientScript.RegisterStartupScript(GetType(), "preventScrolling", "window.onscroll=function(){window.scrollTo(0, 0);};", true);

        String localPrinterQueue = previewTask.LabelFormat.PrintSetup.PrinterName;

        Session["Print" + localPrinterQueue] = localPrinterQueue;

        // Messages from a successful preview are still reported, so warnings are shown. The stub
        // keeps OnPagePrint harmless.
        ReportPrintMessages(previewTask, true);
        WriteOnPagePrintStub();

        // The popup is added to this control so it renders with the page and opens on load.
        Controls.Add(printPreviewPopup);

        return printPreviewPopup;
    }

    protected PrinterItem GetAndValidatePrinterItem()
    {
        //Find and determine printers that have been injected to by javascript ClientPrint.js
        String printerSelection = Request.Form.Get(lstPrinter.NamingContainer.UniqueID + "$lstPrinter");
        // The raw posted value is parsed instead of lstPrinter.SelectedValue. A selection that is
        // not among the server-side list items is therefore still seen. PrinterItem splits it into
        // its name, method and port fields.
        PrinterItem printerItem = new PrinterItem(printerSelection);

        //Selection in field was not found.
        if(!printerItem.IsValid)
        {
            SetPrintError(Resources.resource.Error_NoPrinterSelected + "<BR /><BR />", false);
            WriteOnPagePrintStub();
            return null;
        }

        String errorMessage;

        //has both port and queue fields... that are dynamically injected via JS >> validate them.
        if (printerItem.PrintToPort)
        {
             errorMessage = string.Empty;
            // Port selections also need valid port and queue values from the options panel. On
            // failure the panel is shown together with the message it returned.
            bool isValidPrintOptionsPanel = _printOptionsPanel.Validate(ref errorMessage);

            //in these cases the caller is expected to show the panel
            if (!isValidPrintOptionsPanel)
            {
                _printOptionsPanel.ShowPanel(true);
                
                SetPrintError(errorMessage + "<BR /> <BR />", false);
                WriteOnPagePrintStub();
                return null;
            }
            
            
           
        }

        // Only a selection that passed validation is written to the printer cookie.
        SaveCookie_PrinterName(printerItem);
        return printerItem;
    }



    public void CancelPrinting()
    {
        m_cancelPrint = true;
    }

    /// <summary>
    /// Configures saving the format after a print. For example, if serialized saving applies and
    /// save-if-changed is also on, the task saves with the condition OnSerialNumberMode |
    /// OnlyIfDocumentWasChanged. If only save-if-changed is on, that flag is OR-ed into the task's
    /// existing condition.
    /// </summary>
    public void SetSaveSettingsOnTask(PrintLabelFormatTask task)
    {
        //Kind of shucking the settings.config file on this, to acomodate the original WPS C++
        //settings.config settings field, because it is all stored here now in the config file.
        if (task == null)
            return;

        task.SaveType = PrintLabelFormatTask.SaveTypes.UpdateCurrentFormat;

        // Saving for serialization applies only when the config asks for it and the format
        // supports serialized labels.
        bool serializationSave = m_config.SaveIfSerialized && task.LabelFormat.PrintSetup.SupportsSerializedLabels;
        task.SaveAfterPrint = serializationSave || m_config.SaveIfChanged;

        if (serializationSave)
            task.SaveAfterPrintCondition = PrintLabelFormatTask.SaveAfterPrintConditions.OnSerialNumberMode;

        if (m_config.SaveIfChanged)
            task.SaveAfterPrintCondition |= PrintLabelFormatTask.SaveAfterPrintConditions.OnlyIfDocumentWasChanged;
    }

    private void WriteOnPagePrintStub()
    {
        // Uses the same type and key, "DoPrint", as the real OnPagePrint in PrintToClient. The
        // ClientScriptManager keeps only the first script registered under a type and key in a
        // response, so whichever of the two is registered first defines OnPagePrint.
        Page.ClientScript.RegisterStartupScript(GetType(), "DoPrint",
                            "\nfunction OnPagePrint() { }", true);
    }


    /// <summary>
    /// Turns a task's status and messages into the panel's error and info text. For preview and
    /// print it picks different headlines, and it separates out message ID 9001, which only sets
    /// the timeout explanation.
    /// </summary>
    private void ReportPrintMessages(Task task, bool fromPrintPreview)
    {
        String sMsgs = String.Empty;
        Messages messages = new Messages();
        bool bTimeout = false; // Set if print message times out
        foreach (Message m in task.Messages)
        {
            // A message with ID 9001 is not listed. It only adds the timeout explanation when the
            // task did not succeed.
            if (m.ID == 9001) /*"Process timeout expired"*/
                bTimeout = true;
            else
                messages.Add(m);
        }

        if (task.Status != Seagull.BarTender.PrintServer.TaskStatus.Successful)
        {
            // A status of Failure gets the format-error text, and any other unsuccessful status
            // gets the general failed text.
            if (fromPrintPreview)
                sMsgs = task.Status == Seagull.BarTender.PrintServer.TaskStatus.Failure ? Resources.resource.Error_BarTenderPrintPreview : Resources.resource.Error_PrintPreviewFailed;
            else
                sMsgs = task.Status == Seagull.BarTender.PrintServer.TaskStatus.Failure ? Resources.resource.Error_BarTenderPrint : Resources.resource.Error_PrintFailed;
            sMsgs += "<BR /> <BR />";

            if (bTimeout) // Print message times out
            {
                // The print-specific timeout sentence is added only for prints, not for previews,
                // before the common timeout explanation.
                if (!fromPrintPreview)
                    sMsgs += Resources.resource.Error_Print_Timeout_Explanation + ". ";
                sMsgs += Resources.resource.Error_Timeout_Explanation + "<BR /> <BR />";
            }
        }
        // The error area always gets the remaining messages and any exception message, even after
        // a successful task. The info area gets the same messages formatted with the other flag.
        sMsgs += Common.GetMessageString(messages, task.Exception == null ? String.Empty : task.Exception.Message, true);
        SetPrintError(sMsgs, false);
        string szInfo = Common.GetMessageString(messages, String.Empty, false);
        SetPrintInfo(szInfo);
    }

    //Make sure the printer list is available, if not, make one.
    private PrinterList RefreshPrinterList()
    {
        // The first call on this instance loads the config and builds a new printer list into
        // session. Later calls in the same request return that session entry.
        if (m_config == null)
        {
            m_config = (Config)Application["Config"];

            PrinterList printerList = new PrinterList(m_config);
            Session["PrinterList"] = printerList;
        }

        return (PrinterList)Session["PrinterList"];
    }

    //Determine which printer is preselected for the current format.
    private void DeterminePrinter()
    {
        // Chooses the preselected printer from these sources in order: a posted selection that the
        // printer list recognizes, the cookie entry for this document's Name parameter, the
        // format's current printer, the list's default printer, and then the first server printer
        // or the first enabled non-PDF client model.
        PrinterList printerList = RefreshPrinterList();

        //See if something was posted up when the page is loaded.
        String printerSelection = Request.Form.Get(lstPrinter.NamingContainer.UniqueID + "$lstPrinter");
        // A posted value counts only if the printer list can resolve it. An unknown posting falls
        // through to the cookie and the later sources.
        PrinterList.PrinterInfo pi = printerList.getPrinterFromCommaDelimited(printerSelection);

        //if there is anything posted to page load use this value for our return value.
        if (pi != null)
            m_formatPrinter = printerSelection;

        //If here, then there is no printer currently selected by postback
        if (string.IsNullOrEmpty(m_formatPrinter))
        {
            //Check for cookie (use as is from previous printer selection from the page url), 
            //if this is a new user url, it will be null
            HttpCookie printerCookie = Request.Cookies["WPS_PrinterName"];
            if (printerCookie != null)
            {
                //Grab Control display value
                String temp = HttpUtility.UrlDecode(printerCookie.Values[Request.QueryString.Get("Name")]);
                if (temp != null && temp != "")
                {
                    m_formatPrinter = temp;
                }
            }
        }

        LabelFormat formatDoc = CurrentFormatDoc.Get();

        //retrieve the last printer print method for reprint purposes
        if (string.IsNullOrEmpty(m_formatPrinter) && formatDoc != null)
        {
            // The format's own printer is marked as a server print method. For example, "Q1"
            // becomes "Q1\nasynch".
            m_formatPrinter = formatDoc.PrintSetup.PrinterName + "\nasynch"; 
        }
        
        // "\nasynch" alone means the name in front was empty. The same happens when DefaultPrinter
        // is empty or null, since concatenating null gives an empty string.
        if (string.IsNullOrEmpty(m_formatPrinter) || m_formatPrinter == "\nasynch")
        {
            /*
			 * Do our best to find some printer to use by default.
			 */
            m_formatPrinter = printerList.DefaultPrinter + "\nasynch";
        }

        //Since we don't have a default printer to hand.. then a server printer is found.
        if (string.IsNullOrEmpty(m_formatPrinter) || m_formatPrinter == "\nasynch")
        {
            // Reached only when the default printer was empty. Server printing prefers the first
            // server printer's friendly name, and the client or direct-port modes take the first
            // enabled model that is not a PDF driver.
            if (m_config.IsServerPrintEnabled)
            {
                List<PrinterList.PrinterInfo> spList = printerList.GetServerPrinters();
                if (spList.Count > 0)
                {
                    PrinterList.PrinterInfo pInfo = spList[0];
                    m_formatPrinter = pInfo.FriendlyName;
                }
            }
            else if (m_config.IsDirectPortEnabled || m_config.IsClientPrintEnabled) // if server failed (enable direct port)
            {
                Config config = (Config)Application["Config"];

                foreach (string name in printerList.Models)
                {
                    if (config.GetClientModelEnabled(name) == false)
                        continue;

                    if (IsModelAdobePDF(name) == true)
                        continue;

                    m_formatPrinter = name;

                    break;
                }
            }


        }
    }


    public override bool DeterminePanelVisibility()
    {
        // The panel is always visible, and divPrintOptions is the element whose visibility the
        // base class manages.
        MainVisibleDiv = divPrintOptions;
        return true;
    }

    public override void UpdateFormatDoc()
    {
        // Writes the chosen printer name and the copy counts into the current format.
        // DeterminePrinter runs first if nothing has been chosen yet.
        if (string.IsNullOrEmpty(m_formatPrinter))
            DeterminePrinter();

        String pName = m_formatPrinter;

        //Trys to find line feed for the printer's name to be extracted from the return value.
        if (pName.Contains("\n"))
        {
            int iCarriageReturn = pName.IndexOf('\n');
            pName = pName.Substring(0, iCarriageReturn);
        }

        //if not do the same for the carrietge return value.
        if (pName.Contains("\r"))
        {
            int iLineFeed = pName.IndexOf('\r');
            pName = pName.Substring(0, iLineFeed);
        }

        LabelFormat formatDoc = CurrentFormatDoc.Get();

        if (formatDoc != null)
        {
            formatDoc.PrintSetup.PrinterName = pName;
            UpdatePrintQuantity(formatDoc);
        }
    }


    //PrintToClient will print to a client, which means that this will 
    //require the client to have a currently available ClientPrint support that
    //BarTender can support (on server client direction is printing)
    //Currently (at the time of writing here) this can be done using ActiveX or Java.
    private void PrintToClient(bool bPrintToPort, String clientPrinterNameOrPort, String clientPrinterName,
            string clientPrinterQueueName, string serverPrinter,
            Config config,
            String tempPath, String thumbnailPath)
    {
        // The GUID makes each temporary print file unique. The session ID and preview number are
        // also in the name.
        string filename = config.PrinterFile + "_" + Guid.NewGuid().ToString() + "_" +
                Session.SessionID + "_" + Session["nPreviewNum"] + ".prn";

        LabelFormat lf = CurrentFormatDoc.Get();

        if (lf == null)
        {
            SetPrintError(Resources.resource.Error_BarTenderPrint, false);
            return;
        }

        
        //Print to BarTender
        PrintLabelFormatTask printLabelFormatTask = new PrintLabelFormatTask(lf);
        if (config.DocumentCachingEnabled)
            printLabelFormatTask.CloseFormatAfterCompletion = false;

        bool isModified = lf.IsModified;

        // The format prints to a file on the server printer, using the license the client posted
        // in hfPrintLicense.
        lf.PrintSetup.PrinterName = serverPrinter;
        lf.PrintSetup.PrintToFileLicense = hfPrintLicense.Value;
        lf.PrintSetup.PrintToFileName = System.IO.Path.Combine(tempPath, filename);
        lf.PrintSetup.PrintToFile = true;

        if (!isModified && lf.IsModified)
            lf.IsModified = false;

        // The print file is kept after printing because it is read back and deleted below.
        printLabelFormatTask.DeletePrintFileAfterPrint = false;

        SetSaveSettingsOnTask(printLabelFormatTask);
        
        Seagull.BarTender.PrintServer.TaskStatus taskStatus = TaskServerPrint(printLabelFormatTask);
        
        if (isModified || printLabelFormatTask.LabelFormat.IsModified)
            RegenerateThumbnail(printLabelFormatTask.LabelFormat, config, thumbnailPath);

        CurrentFormatDoc.Set(printLabelFormatTask.LabelFormat);

        ReportPrintMessages(printLabelFormatTask, false);




        //PrintToClient
        if (taskStatus != Seagull.BarTender.PrintServer.TaskStatus.Successful)
        {
            WriteOnPagePrintStub();
            return;
        }

        CurrentFormatDoc.Set(printLabelFormatTask.LabelFormat);

        string printCode = "";

        // Records the client target in session, keyed by "Print" plus the printer name or port.
        Session["Print" + clientPrinterNameOrPort] = clientPrinterNameOrPort;
        try
        {
            // Create an instance of StreamReader to read from a file.
            StreamReader sr = new StreamReader(System.IO.Path.Combine(tempPath, filename), System.Text.Encoding.GetEncoding("iso-8859-1"));
            // Read the stream to a string, one character a byte, and hand it to the page.
            printCode = sr.ReadToEnd();
            sr.Close();
            // The print data goes back to the browser in hfPrinterCode, and the temporary file is
            // deleted once it has been read.
            hfPrinterCode.Value = printCode;

            File.Delete(System.IO.Path.Combine(tempPath, filename));

            PrintClientType printClient = PrintClientSupport.GetPrintClientType(config, Request);
            


            // Only ActiveX and Java clients get a real OnPagePrint. The doubled braces are literal
            // braces for string.Format. For a port print the call reads, for example,
            // OnDoClientPrint('PORT1','port','Model1','Queue1').
            if (printClient == PrintClientType.ActiveX || printClient == PrintClientType.Java)
            {
                //for ActiveX, the printer is 'clientPrinterName'
                //for Port the Printer is 'clientPrinterNameOrPort'
                string defaultJavaScriptCall = "function OnPagePrint() {{OnDoClientPrint('{0}','{1}','{2}','{3}');}}\n";
                string defaultJavascriptCallFilled = string.Format(defaultJavaScriptCall,
                    Common.JavascriptEscape(clientPrinterNameOrPort),
                    bPrintToPort ? "port" : "client",
                    Common.JavascriptEscape(clientPrinterName),
                    Common.JavascriptEscape(clientPrinterQueueName));

                Page.ClientScript.RegisterStartupScript(GetType(), "DoPrint",
                                                        defaultJavascriptCallFilled, true);
            }
        }
        catch (FileNotFoundException)
        {
            SetPrintError(Resources.resource.Error_CantPrint + " " + Resources.resource.Error_CantPrintIssues +
                          "<BR /><BR />", false);
            WriteOnPagePrintStub();

        }
        catch (Exception exc)
        {
            SetPrintError(Resources.resource.Error_CantPrint + " " + exc.Message + "<BR /><BR />", false);
            WriteOnPagePrintStub();
        }
    }


    /// <summary>
    /// Prints the format to a PostScript file using a print-to-file license, decrypts it, converts
    /// it with the distiller into a PDF in the temp folder, and passes that PDF's URL to the client
    /// in hfPDFRedirectURL.
    /// </summary>
    public void PrintPDF(Config config, string serverPrinter, String tempPath, String thumbnailPath)
    {
        BarTenderPrintClientWPS.Printer printer = new PrinterClass();
        // With a null list, GetPDFValue reads the session's printer list. A non-empty PDF entry
        // becomes the last printer sent to the client.
        string pdfPrinter = GetPDFValue(null, config);

        if (!string.IsNullOrEmpty(pdfPrinter))
            hfLastPrinter.Value = pdfPrinter;

        string filename = System.IO.Path.Combine(tempPath, config.PrinterFile) + "_" + Guid.NewGuid().ToString() + "_" +
            Session.SessionID + "_" + Session["nPreviewNum"] + ".ps";
        
        string licence = "";
        ((IPrinter)printer).CreatePrintToFileLicense(serverPrinter, out licence);

        LabelFormat lf = CurrentFormatDoc.Get();

        if (lf == null)
        {
            SetPrintError(Resources.resource.Error_BarTenderPrint, false);
            return;
        }

        //PRINT TO BarTenderPrint
        PrintLabelFormatTask printLabelFormatTask = new PrintLabelFormatTask(lf);

        if (config.DocumentCachingEnabled)
            printLabelFormatTask.CloseFormatAfterCompletion = false;

        bool isModified = lf.IsModified;

        lf.PrintSetup.PrinterName = serverPrinter;
        lf.PrintSetup.PrintToFileLicense = licence;
        lf.PrintSetup.PrintToFileName = filename;
        lf.PrintSetup.PrintToFile = true;

        if (!isModified && lf.IsModified)
            lf.IsModified = false;

        // The PostScript file stays after printing for conversion. The finally block below removes
        // it.
        printLabelFormatTask.DeletePrintFileAfterPrint = false;

        SetSaveSettingsOnTask(printLabelFormatTask);
        
        Seagull.BarTender.PrintServer.TaskStatus taskStatus = TaskServerPrint(printLabelFormatTask);

        if (isModified || printLabelFormatTask.LabelFormat.IsModified)
            RegenerateThumbnail(printLabelFormatTask.LabelFormat, config, thumbnailPath);

        CurrentFormatDoc.Set(printLabelFormatTask.LabelFormat);

        ReportPrintMessages(printLabelFormatTask, false);
        
        if (printLabelFormatTask.Status != Seagull.BarTender.PrintServer.TaskStatus.Successful)
        {
            WriteOnPagePrintStub();
            return;
        }

        CurrentFormatDoc.Set(printLabelFormatTask.LabelFormat);

        try
        {
            string destinationFilename = config.PdfFile + "_" + Guid.NewGuid().ToString() + "_" +
                Session.SessionID + "_" + Session["nPreviewNum"] + ".pdf";
            string dfile = System.IO.Path.Combine(tempPath, destinationFilename);

            // Only one PDF per session is kept: the previous one recorded in session is deleted
            // before a new one is made.
            if (Session["sPDFFile"] != null)
                File.Delete((string)Session["sPDFFile"]);

            // The file is decrypted with the same printer it was licensed for before the distiller
            // reads it.
            if (File.Exists(filename))
                ((IPrinter)printer).DecryptPrintFile(serverPrinter, filename);
            
            // The distiller wrapper lives in a static on Common and is created on first use. A
            // missing distiller instance ends the conversion with an error, and the finally block
            // still deletes the PostScript file.
            if (Common.PDFDistiller == null)
                Common.PDFDistiller = new Distiller();

            if (Common.PDFDistiller.DistillerInstance == null)
            {
                SetPrintError(Resources.resource.Error_NoAcrobat, false);
                return;
            }

            int iRes = ((IPdfDistiller)Common.PDFDistiller.DistillerInstance).FileToPDF(filename, dfile, "");

            // The distiller results 0 and -1 are turned into an exception so that the catch block
            // reports a conversion error.
            if (iRes == 0 || iRes == -1)
                throw new Exception(Resources.resource.Error_PDFFailed);

            Session["sPDFFile"] = dfile;

            File.Delete(filename);

            Common.CreateJavaScriptControlName(Page, GetType(), hfPDFRedirectURL);

            // The URL is the configured temp folder plus the file name with backslashes turned
            // into slashes. For example, "Temp\" and "pdf_x.pdf" give "Temp/pdf_x.pdf".
            string path = config.TempFolder + destinationFilename;

            path = path.Replace("\\", "/");

            hfPDFRedirectURL.Value = path;
        }
        catch (Exception e)
        {
            SetPrintError(Resources.resource.Error_PDFConversion + " " + e.Message, false);
        }
        finally
        {
            // Removes the PostScript file whether conversion succeeded, failed or returned early.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }
    }

    /// <summary>
    /// Maps a selection to the printer the server should print to. For ActiveX without a port it
    /// returns the name unchanged. For ActiveX with a port, and for Java, it returns the session
    /// list's friendly name for the model. For any other client type it returns an empty string.
    /// </summary>
    private string GetServerPrinterName(Config config, Boolean bPrintToPort, string serverPrinterName)
    {
        string sRealPrinter = string.Empty;
        PrintClientType printClientType = PrintClientSupport.GetPrintClientType(config, Request);
        
        if (printClientType == PrintClientType.ActiveX)
        {
            sRealPrinter = bPrintToPort
                                   ? GetSessionPrinterName(serverPrinterName)
                                   : serverPrinterName;
        }
        else if (printClientType == PrintClientType.Java)
        {
            sRealPrinter = GetSessionPrinterName(serverPrinterName);
        }

        return sRealPrinter;
    }

    /// <summary>
    /// Looks the model up first as a regular printer and then as a distiller printer. It returns an
    /// empty string when the session has no printer list.
    /// </summary>
    private String GetSessionPrinterName(String modelName)
    {
        string printerName = string.Empty;

        PrinterList printerList = (PrinterList)Session["PrinterList"];
        if (printerList != null)
            printerName = printerList.GetPrinterFriendlyName(modelName);

        if (string.IsNullOrEmpty(printerName) && printerList != null)
            printerName = printerList.GetDistillerPrinterFriendlyName(modelName);

        return printerName;
    }

    /// <summary>
    /// Stores the selection per document as "name\nmethod\nport-or-printer". For example, a
    /// direct-port selection of Model1 becomes "Model1\nclient\nport", and a server selection of Q1
    /// becomes "Q1\nasynch\n" followed by its server printer.
    /// </summary>
    private void SaveCookie_PrinterName(PrinterItem printerItem)
    {
        HttpCookie printerCookie = Request.Cookies["WPS_PrinterName"];

        //SAVE - Printer
        if (printerCookie == null)
            printerCookie = new HttpCookie("WPS_PrinterName");

        //SAVE - Printer Options (for port only saving port..., all other cases save printer driver)
        string type = printerItem.PrintMethod == PrintMethod.ClientPrinters ? "c" : "s";
        string printerNameCookie = printerItem.PrinterName + "\n";

        if (printerItem.PrintMethod == PrintMethod.ClientPrinters)
            printerNameCookie += "client\n";
        else if (printerItem.PrintMethod == PrintMethod.PDF)
            printerNameCookie += "pdf\n";
        else
            printerNameCookie += "asynch\n";

        //Port?
        if (printerItem.PrintToPort)
            printerNameCookie += "port";
        else
            printerNameCookie += printerItem.ServerPrinter;

        // The sub-key is the "Name" query parameter, so each document remembers its own printer.
        // DeterminePrinter reads the same sub-key back.
        // DeterminePrinter URL-decodes it: a cookie cannot carry the line breaks.
        printerCookie.Values[Request.QueryString.Get("Name")] = HttpUtility.UrlEncode(printerNameCookie);

        // The cookie lasts one year, and the incoming cookie is reused so entries for other
        // documents are kept.
        printerCookie.Expires = DateTime.Now.AddYears(1);
        Response.Cookies.Add(printerCookie);
    }
    
    /// <summary>
    /// Adds one direct-to-port entry for each enabled client model that is not a PDF driver. It
    /// returns whether any entry was added.
    /// </summary>
    private Boolean PrinterListControl_FillDirectToPortPrinters(Config config, bool addSuffix)
    {
        bool bRetVal = false;

        PrinterList printerList = (PrinterList)Session["PrinterList"];

        if (printerList != null)
        {
            foreach (string name in printerList.Models)
            {
                if (config.GetClientModelEnabled(name) == false)
                    continue;

                if (IsModelAdobePDF(name) == true)
                    continue;

                string suffix = string.Empty;

                if (addSuffix)
                    suffix = " (" + Resources.resource.DirectToPort + ")";
                
                // The value has three fields split by "\r\n" (as browsers post them): name, method, port or printer.
                // PrinterItem parses this from the posted selection. "client" plus "port" marks a
                // direct-to-port entry.
                ListItem lstItem = new ListItem(name + suffix, name + "\r\nclient\r\nport");
                lstPrinter.Items.Add(lstItem);
                bRetVal = true;
            }
        }

        return bRetVal;
    }

    /// <summary>
    /// Adds each server printer using the configured server printing method. A printer whose driver
    /// is a PDF driver gets method "pdf" and its own name as the third field. For example, "Office"
    /// on such a driver gives "Office\r\npdf\r\nOffice".
    /// </summary>
    private void PrinterListControl_FillWithServerPrinter(Config config, PrinterList printerList, bool addSuffix)
    {
        List<PrinterList.PrinterInfo> sp = printerList.GetServerPrinters();

        for (int i = 0; i < sp.Count; i++)
        {
            string type = config.ServerPrintingMethod;
            string name = sp[i].FriendlyName;
            string model = sp[i].DriverName;
            string port = string.Empty;
            
            if (IsModelAdobePDF(model))
            {
                type = "pdf";
                port = name;
            }

            string suffix = string.Empty;
            if (addSuffix)
                suffix = " (" + Resources.resource.StandardWindowsPrinter + ")";

            // The third field is empty for non-PDF server printers.
            ListItem lstItem = new ListItem(name + suffix, sp[i].FriendlyName + "\r\n" + type + "\r\n" + port);
            lstPrinter.Items.Add(lstItem);
        }
    }


    /// <summary>
    /// Adds Java client model entries whose third field repeats the model name, for example
    /// "Model1\r\nclient\r\nModel1", instead of "port". It returns whether any entry was added.
    /// </summary>
    private Boolean PrinterListControl_FillWithClientModels(Config config)
    {
        bool bRetVal = false;

        PrinterList printerList = (PrinterList)Session["PrinterList"];

        if (printerList != null)
        {
            foreach (string name in printerList.Models)
            {
                if (config.GetClientModelEnabled(name) == false)
                    continue;

                if (IsModelAdobePDF(name) == true)
                    continue;

                ListItem lstItem = new ListItem(name, name + "\r\nclient\r\n" + name);
                lstPrinter.Items.Add(lstItem);
                bRetVal = true;
            }
        }

        return bRetVal;
    }

    /// <summary>
    /// Adds a single "PDF" entry only when the session list has a distiller printer for the
    /// configured driver. It returns whether the entry was added.
    /// </summary>
    private bool PrinterListControl_FillWithAdobePDF(Config config, PrinterList printerList, string printer)
    {
        bool bRetVal = false;

        string pdfPrinterFriendly = printerList.GetDistillerPrinterFriendlyName(config.AcrobatPrinterDriverName);

        if (pdfPrinterFriendly != "")
        {
            String pdfValue = GetPDFValue(printerList, config);

            ListItem lstItem = new ListItem("PDF", pdfValue);
            lstPrinter.Items.Add(lstItem);

            bRetVal = true;
        }

        return bRetVal;
    }

    /// <summary>
    /// Before rendering, sets the options panel for the selected method. Server printing shows no
    /// options. Client printing shows the port printer list for a port entry and the port panel
    /// otherwise. PDF shows the path option. An empty or unparsable selection leaves the panel as
    /// it is.
    /// </summary>
    protected void PrinterListControl_PreRender(object sender, EventArgs e)
    {
        DropDownList ddPrinters = sender as DropDownList;

        if (ddPrinters == null)
            return;

        String ddPrinterQueueValue = ddPrinters.SelectedValue;

        if (string.IsNullOrEmpty(ddPrinterQueueValue))
            return;

        PrinterItem pi = new PrinterItem(ddPrinterQueueValue);

        if (!pi.IsValid)
            return;


        switch (pi.PrintMethod)
        {
            case PrintMethod.BarTender:
                _printOptionsPanel.ShowOptions(PrintOptionsPanel.OptionVisibility.VisibleNone);
                break;

            case PrintMethod.ClientPrinters:
                if (pi.PrintToPort)
                    _printOptionsPanel.ShowOptions(PrintOptionsPanel.OptionVisibility.VisibleIPorPortPrinterList);
                else
                    _printOptionsPanel.ShowOptions(PrintOptionsPanel.OptionVisibility.VisibleIPorPortPanel);

                break;

            case PrintMethod.PDF:
                _printOptionsPanel.ShowOptions(PrintOptionsPanel.OptionVisibility.VisibleIPorPortPath);
                break;
        }
    }


    /// <summary>
    /// The checks run in order and the first one that fails hides the printer list: all methods
    /// disabled, no enabled server or client models, no server printers found, and finally an empty
    /// list with no client printing. An empty server printer list ends validation with an error
    /// whichever methods are enabled.
    /// </summary>
    private void ValidatePrintingControl(Config config, bool bCanClienPrint, PrinterList printerList)
    {
        if((!config.IsServerPrintEnabled && !config.IsDirectPortEnabled && !config.IsClientPrintEnabled && !config.IsPDFEnabled))
        {
            SetPrintErrorAndHidePrinterList(Resources.resource.Error_AllPrintMethodsDisabled);
            return;
        }

        if ((config.IsServerPrintEnabled || config.IsClientPrintEnabled || config.IsDirectPortEnabled) && !(config.HasServerModelsEnabled || config.HasClientModelsEnabled))
        {
            SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoAdminPrintersOrModelsSelected);
            return;
        }

        List<PrinterList.PrinterInfo> sp = printerList.GetServerPrinters();

        if (sp.Count == 0)
        {
            // Which message appears depends on whether server models were enabled in the config at
            // all.
            if (config.HasServerModelsEnabled)
                SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoPrintersFoundOnServer);
            else
                SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoServerPrintersSelected);

            return;
        }

        if (lstPrinter.Items.Count == 0 && !bCanClienPrint)
        {
            SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoPrintersFound);
        }
    }

    /// <summary>
    /// Wraps the message in line breaks, shows it, and hides the drop-down and its label so no
    /// printer can be chosen.
    /// </summary>
    private void SetPrintErrorAndHidePrinterList(string message)
    {
        SetPrintError("<BR />" + message + "<BR /> <BR />", true);
        lstPrinter.Visible = false;
        printerLabel.Visible = false;
    }

    /// <summary>
    /// Compares against three exact driver names, case-sensitive. Any other spelling is treated as
    /// a normal model.
    /// </summary>
    private Boolean IsModelAdobePDF(string modelName)
    {
        return (modelName == "Adobe PDF Converter" || modelName == "AdobePS Acrobat Distiller" ||
            modelName == "Adobe PDF");
    }

    /// <summary>
    /// Builds the value of the PDF entry, "AdobePS Acrobat Distiller\r\npdf\r\n" plus the distiller
    /// printer's friendly name, or returns an empty string when there is none.
    /// </summary>
    private string GetPDFValue(PrinterList printerList, Config config)
    {
        if (printerList == null)
            printerList = (PrinterList)Session["PrinterList"];

        string pdfPrinterFriendly = printerList.GetDistillerPrinterFriendlyName(config.AcrobatPrinterDriverName);

        if (!string.IsNullOrEmpty(pdfPrinterFriendly))
            return "AdobePS Acrobat Distiller\r\npdf\r\n" + pdfPrinterFriendly;

        return string.Empty;
    }

    /// <summary>
    /// Queues a print task and waits for it. PrintTimeout must be an integer app setting. int.Parse
    /// throws when the setting is missing or not a number.
    /// </summary>
    private TaskStatus TaskServerPrint(PrintLabelFormatTask task)
    {
        //Allow usages for extremely slow printer drivers
        int printTimeout = int.Parse(ConfigurationManager.AppSettings["PrintTimeout"]);
        task.PrintTimeout = printTimeout;
        task.TreatErrorMessagesAsFailure = false;

        // On success the format's starting position is sent to the client as a hidden field.
        TaskStatus ts = Common.TaskManager.TaskQueue.QueueTaskAndWait(task, Common.TaskTimeout);
        if (ts == TaskStatus.Successful)
        {
            Page.ClientScript.RegisterHiddenField("hfPostPrintStartingPosition", task.LabelFormat.PrintSetup.StartingPosition.ToString());
        }

        return ts;
    }

    /// <summary>
    /// Rebuilds the thumbnail of the first listed document whose repository file path equals the
    /// format's file name. If there is no match, nothing happens.
    /// </summary>
    private void RegenerateThumbnail(LabelFormat format, Config config, String thumbnailPath)
    {
        List<WPSDocument> wpsDocs = Common.GetWPSDocumentList(config, Session, Request, thumbnailPath, Server.MapPath("~"));
        foreach (WPSDocument doc in wpsDocs)
        {
            if (doc.RepositoryFile.FullName == format.FileName)
            {
                doc.SaveThumbnail(true, config.Width, config.Height);
                break;
            }
        }
    }

    /// <summary>
    /// Shows only the copy inputs the format supports and writes their values into the format's
    /// print setup. Each value passes through UpdateDataIfInputInt with the spinner's name, and the
    /// spinner then shows the value stored on the format.
    /// </summary>
    private void UpdatePrintQuantity(LabelFormat formatDoc)
    {
        divNumCopies.Visible = formatDoc.PrintSetup.SupportsIdenticalCopies;
        if (formatDoc.PrintSetup.SupportsIdenticalCopies)
        {
            formatDoc.PrintSetup.IdenticalCopiesOfLabel = UpdateDataIfInputInt(formatDoc.PrintSetup.IdenticalCopiesOfLabel, "numCopiesSpinner");
            numCopiesSpinner.Number = formatDoc.PrintSetup.IdenticalCopiesOfLabel;
            if (formatDoc.PrintSetup.SupportsSerializedLabels)
            {
                // For serialized formats, the identical-copies count means copies per serial
                // number, so the prompt text changes.
                lblIdenticalCopiesPrompt.Text = Resources.resource.CopiesPerSerialNumber;
            }
            else
            {
                lblIdenticalCopiesPrompt.Text = Resources.resource.IdenticalCopies;
            }
        }
        divNumSerializedCopies.Visible = formatDoc.PrintSetup.SupportsSerializedLabels;
        if (formatDoc.PrintSetup.SupportsSerializedLabels)
        {
            formatDoc.PrintSetup.NumberOfSerializedLabels = UpdateDataIfInputInt(formatDoc.PrintSetup.NumberOfSerializedLabels, "numSerializedCopiesSpinner");
            numSerializedCopiesSpinner.Number = formatDoc.PrintSetup.NumberOfSerializedLabels;
        }

        //Hide subheading if both cells are hidden (because empty subheading with header/subheading styles 
        // may cause odd formatting)
        if (!divNumSerializedCopies.Visible && !divNumCopies.Visible)
            divQuantitySubheading.Visible = false;
    }
}
