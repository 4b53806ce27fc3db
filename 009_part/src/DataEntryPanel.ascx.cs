/*
 * A web user control that runs a multi-panel print wizard for one label format, picked by matching
 * the "Name" query string against the available document list. On a full load it reads the format
 * from the repository through the print server task queue; on a plain postback it reuses the
 * format kept in session under a GUID stored in ViewState. The same CurrentFormatDoc is handed to
 * every child panel, and client scripts are registered for the visible panel list and the panel to
 * show first. The printing panel reports errors and info through delegates that are attached in
 * Page_Load and removed in Page_Unload. Failures put a message in Session["ErrorString"] and
 * redirect to ErrorURL.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Threading;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Net.NetworkInformation;
using System.Resources;

using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using DevExpress.Web.ASPxPopupControl;
using Seagull.Repository;

	/// <summary>
	/// The protected fields below are bound by ASP.NET to the server controls with matching IDs in
	/// the control's markup, so renaming one requires renaming the markup ID as well.
	/// </summary>
	public class DataEntryPanel : System.Web.UI.UserControl
	{
		#region Form Controls

		protected System.Web.UI.WebControls.Label wizardTitle;

      protected System.Web.UI.WebControls.HiddenField hfCurrentPanelPosition;
      protected System.Web.UI.WebControls.HiddenField hfOnLastPanelPage;
      protected PreviewPanel previewPanel;
      protected System.Web.UI.HtmlControls.HtmlGenericControl previewColumn;
      protected PrintingPanel printingPanel;
      protected NamedDataSourcesPanel namedDataSourcesPanel;
      protected QueryPromptsPanel queryPromptsPanel;
      protected StartingPositionPanel startingPositionPanel;
      protected PromptPanel promptPanel;
      protected System.Web.UI.HtmlControls.HtmlGenericControl printColumn;

      protected System.Web.UI.WebControls.Button btnPrevious;
      protected System.Web.UI.WebControls.Button btnPrint;
      protected System.Web.UI.WebControls.Button btnPrintPreview;
      protected System.Web.UI.WebControls.Button btnReturn;

      protected System.Web.UI.HtmlControls.HtmlGenericControl divPrintWizard;
      protected System.Web.UI.HtmlControls.HtmlGenericControl printArea;

      protected System.Web.UI.WebControls.Label lblNoScriptError;

      protected PlaceHolder runtimePlaceHolder;
      protected System.Web.UI.WebControls.HiddenField hfPrintSelInfoForClientSide;
      protected System.Web.UI.WebControls.HiddenField hfPrintSelErrorForClientSide;
      protected System.Web.UI.WebControls.Label lblMobileSeparator;
      protected System.Web.UI.WebControls.Label lblPrintSelInfo;
      protected System.Web.UI.WebControls.Label lblPrintSelError;
      protected System.Web.UI.HtmlControls.HtmlGenericControl messagesPanel;

		#endregion

      /// <summary>
      /// Casts the request's profile to DefaultProfile; the cast throws if the configured profile
      /// type is a different class.
      /// </summary>
      protected DefaultProfile Profile
      {
         get { return (DefaultProfile)Context.Profile; }
      }

      protected ASP.global_asax ApplicationInstance
      {
         get { return (ASP.global_asax)Context.ApplicationInstance; }
      }

      /// <summary>
      /// Response.Redirect(string) ends the current response, so nothing after this runs for the
      /// request.
      /// </summary>
      protected void btnReturn_Click(object sender, System.EventArgs e)
      {
         Response.Redirect("~/BTFormatSelect.aspx");
      }

      /// <summary>
      /// Redirects to the error page with a message describing the session timeout.
      /// </summary>
      protected void TimeoutRedirect()
      {
         // The minute word is chosen from the timeout value: a Timeout of 1 gives the singular
         // resource, while 20 gives the plural one.
         Session["ErrorString"] = Resources.resource.Error_SessionTimeOut + " " +
             Resources.resource.Error_SessionTime + " " + Session.Timeout + " " + 
             ((Session.Timeout == 1) ? Resources.resource.SingleMinute : Resources.resource.PluralMinutes) + ".";
         Response.Redirect(this.ErrorURL);
      }

      private void ShowOrHideMessagesPanel()
      {
         // Show the messages panel only if there is a message to show.  If both messages are
         // non-empty, add a spacer to ensure that the messages are vertically separated.
         if (!(string.IsNullOrEmpty(lblPrintSelError.Text) && string.IsNullOrEmpty(lblPrintSelInfo.Text)))
            messagesPanel.Style["display"] = "block";
         else
            messagesPanel.Style["display"] = "none";

         // The break is added only when both labels have text, so a lone error message is not
         // pushed down by an empty line.
         if (!(string.IsNullOrEmpty(lblPrintSelError.Text) || string.IsNullOrEmpty(lblPrintSelInfo.Text)))
            lblPrintSelError.Text = "<BR />" + lblPrintSelError.Text;
      }

      /// <summary>
      /// Raised by the printing panel through errorDelegate. The label receives the text unchanged,
      /// so it may carry markup, while the hidden field gets a copy with angle brackets escaped for
      /// client script, e.g. "&lt;b&gt;x&lt;/b&gt;" becomes "&amp;lt;b&amp;gt;x&amp;lt;/b&amp;gt;".
      /// </summary>
      public void PrintErrorChanged(string sPrintError, bool bDisablePrinting)
      {
         lblPrintSelError.Text = sPrintError;

         string js_friendly = sPrintError;
         js_friendly = js_friendly.Replace("<", "&lt;");
         js_friendly = js_friendly.Replace(">", "&gt;");
         this.hfPrintSelErrorForClientSide.Value = js_friendly;

         // Lets the caller block printing along with the error; passing false re-enables printing
         // for this request.
         printingPanel.DisablePrinting = bDisablePrinting;
         ShowOrHideMessagesPanel();
      }

      /// <summary>
      /// Same path as PrintErrorChanged but for informational text, and it leaves the printing
      /// panel's enabled state alone.
      /// </summary>
      public void PrintInfoChanged(string sPrintInfo)
      {
         lblPrintSelInfo.Text = sPrintInfo;

         string js_friendly = sPrintInfo;
         js_friendly = js_friendly.Replace("<", "&lt;");
         js_friendly = js_friendly.Replace(">", "&gt;");
         this.hfPrintSelInfoForClientSide.Value = js_friendly;

         ShowOrHideMessagesPanel();
      }

		/// <summary>
		/// Order matters: messages are cleared before the delegates are attached, the document must
		/// be found before the format is loaded, and the shared doc must reach the panels before
		/// preview and print handling use it.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
         /* Register controls to be used in JavaScript functions (e.g., OnPrintChanged) to prevent naming inconsistencies from breaking these functions. */
         Common.CreateJavaScriptControlName(this.Page, this.GetType(), wizardTitle);
         Common.CreateJavaScriptControlName(this.Page, this.GetType(), hfCurrentPanelPosition);
         Common.CreateJavaScriptControlName(this.Page, this.GetType(), hfOnLastPanelPage);
         Common.CreateJavaScriptControlName(this.Page, this.GetType(), btnPrevious);
         Common.CreateJavaScriptControlName(this.Page, this.GetType(), btnPrint);
         Common.CreateJavaScriptControlName(this.Page, this.GetType(), btnPrintPreview);
         Common.CreateJavaScriptControlName(this.Page, this.GetType(), btnReturn);

			// Exposes localized button captions to client script under fixed names.
			Common.CreateJavaScriptResourceString(this.Page, this.GetType(), "PrintButton", Resources.resource.PrintButton);
			Common.CreateJavaScriptResourceString(this.Page, this.GetType(), "Next", Resources.resource.Next);

			/* Initialize potentially important variables to sensible defaults */
         int nCurrentPanelPosition;
         // Restores the panel the user was on across postbacks, parsed with the invariant culture;
         // a stored "3" registers ShowPanel(3), and an empty or non-numeric value falls back to
         // ShowPanel(0). Both branches use the same script key, so only one call is emitted.
         if (!String.IsNullOrEmpty(this.hfCurrentPanelPosition.Value) &&
             int.TryParse(this.hfCurrentPanelPosition.Value, System.Globalization.NumberStyles.Integer,
                          System.Globalization.CultureInfo.InvariantCulture, out nCurrentPanelPosition))
            this.Page.ClientScript.RegisterStartupScript(GetType(), "showInitialPanel", "ShowPanel(" + nCurrentPanelPosition.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");", true);
         else
            this.Page.ClientScript.RegisterStartupScript(GetType(), "showInitialPanel", "ShowPanel(0);", true);

         // The application-wide Config object is read from application state and is expected to be
         // present there.
         Config appConfig = (Config)Application["Config"];

			/* Generate useful paths and name prefixes for use in functions in Common.cs */
			thumbnailPath = Server.MapPath(appConfig.ThumbnailFolder);
			tempPath = Server.MapPath(appConfig.TempFolder);
         // Any exception while creating the temp folder is swallowed, and loading continues
         // regardless.
         if (!Directory.Exists(tempPath))
         {
            try
            {
               Directory.CreateDirectory(tempPath);
            }
            catch { }
         }

         // Messages are reset on every request, so only errors and info raised during this request
         // are shown.
         lblPrintSelError.Text = "";
         hfPrintSelErrorForClientSide.Value = "";
         lblPrintSelInfo.Text = "";
         hfPrintSelInfoForClientSide.Value = "";
         printingPanel.DisablePrinting = false;

         // Define delegate functions for the events we will need to accept
         errorDelegate = new PanelControl.PrintErrorDelegate(this.PrintErrorChanged);
         // These subscriptions are removed in Page_Unload using the same delegate instances stored
         // in the fields.
         printingPanel.PrintErrorChanged += errorDelegate;
         infoDelegate = new PanelControl.PrintInfoDelegate(this.PrintInfoChanged);
         printingPanel.PrintInfoChanged += infoDelegate;
         
         List<WPSDocument> wpsDocs = Common.GetWPSDocumentList(appConfig, Session, Request,
                 Server.MapPath(appConfig.ThumbnailFolder), Server.MapPath("~"));

         /* Find the label with the display name given in the URL */
         string sName = Request.QueryString.Get("Name");
         bool bFound = false;
         // The first document whose DisplayName exactly equals the query value wins; the
         // comparison is ordinal and case-sensitive.
         foreach (WPSDocument wpsDoc in wpsDocs)
         {
            if (wpsDoc.DisplayName == sName)
            {
               m_wpsDocument = wpsDoc;
               m_sFileName = m_wpsDocument.RepositoryFile.FullName;
               bFound = true;
               break;
            }
         }

         if (!bFound)
         {
            // The name comes from the query string, so it is HTML-encoded before it reaches the
            // error page.
            Session["ErrorString"] = String.Format(Resources.resource.Error_FormatFileNotFound, Server.HtmlEncode(sName));
            Response.Redirect(this.ErrorURL);
            return;
         }

         // Cuts the request URI after its last slash, so a URI ending in "/app/Page.aspx" yields
         // the folder ending "/app/"; the print client control is given this as its base URL.
         string sRootUrl = Request.Url.AbsoluteUri.Substring(0, Request.Url.AbsoluteUri.LastIndexOf("/") + 1);

         //  Determine whether any print method is enabled and the print client is supported by the browser.
			bool bPrintingEnabled = appConfig.IsClientPrintEnabled || appConfig.COMPrintingEnabled ||
                                 appConfig.LPTPrintingEnabled || appConfig.TCPPrintingEnabled;
			PrintClientType printClientType = PrintClientSupport.GetPrintClientType(appConfig, Request);
			// The print client control is added only when the browser supports the chosen client
			// type and at least one of the four print methods is enabled.
			if (PrintClientSupport.SupportsPrintClient(Request, printClientType) && bPrintingEnabled)
			{
            Common.CreateJavaScriptResourceString(this.Page, this.GetType(), "BarTenderPrintClient", Resources.resource.BarTenderPrintClient);
            PrintClientSupport.CreatePrintClientControl(printClientType, runtimePlaceHolder, sRootUrl);
			}

         wizardTitle.Text = Resources.resource.DataEntryPageTitle;
         if (appConfig.ShowFormatName && !string.IsNullOrEmpty(m_sFileName))
            wizardTitle.Text += ": " + m_wpsDocument.DisplayName;
         if (ConfigurationManager.AppSettings["DemoAdmin"] == "on")
            wizardTitle.Text += " " + Resources.resource.DemoMode;

         // True only for a postback in an existing session without the preview button; in that
         // case the format is not reloaded from the repository. A first GET, a postback after the
         // session was renewed, or a preview request all take the full-load path.
         bool bPlaintextReload = IsPostBack && !Session.IsNewSession && !printingPanel.IsPrintPreviewButtonPressed;

         CurrentFormatDoc doc;

         if (!bPlaintextReload)
         {

         	//Load format document
         	if (!Repository.Exists(this.m_wpsDocument.RepositoryFile.FullName))
         	{
               Session["ErrorString"] = String.Format(Resources.resource.Error_FormatFileNotFound, m_sFileName);
               Response.Redirect(this.ErrorURL);
               return;
         	}
         	// Each full load creates a fresh GUID; later postbacks read it back from ViewState to
         	// find the same session-held format.
         	this.ViewState["FormatGUID"] = Guid.NewGuid();
         	doc = new CurrentFormatDoc(Session,this.ViewState["FormatGUID"].ToString());

         	LabelFormat format = new LabelFormat(m_wpsDocument.RepositoryFile.FullName);

         	// In a new session the format is loaded by exporting a 24-bit PNG preview at 88 DPI to
         	// the session's preview file; otherwise it is only loaded into memory.
         	if (Session.IsNewSession)
         	{
         		//Add us to the list of preview sessions
         		Resolution res = new Resolution( ImageResolution.Resolution88DPI);
         		ExportImageToFileTask previewTask =  new ExportImageToFileTask( format, Common.getPreviewName(appConfig,Session,tempPath), ImageType.PNG, res,
         			ColorDepth.ColorDepth24bit, OverwriteOptions.Overwrite);

         		// With document caching on, the format is left open after the task so later tasks
         		// can reuse it.
         		if (appConfig.DocumentCachingEnabled)
         			previewTask.CloseFormatAfterCompletion = false;
         		// Blocks until the task finishes or Common.TaskTimeout elapses; any status other
         		// than Successful, including a timeout, redirects with the task's error text.
         		TaskStatus tStatus = Common.TaskManager.TaskQueue.QueueTaskAndWait(previewTask, Common.TaskTimeout);

               if (tStatus != TaskStatus.Successful)
               {
                  Session["ErrorString"] = FormatTaskErrorMessage(previewTask);
                  Response.Redirect(this.ErrorURL);
                  return;
               }
         		doc.Set(previewTask.LabelFormat);
         	}
         	else
         	{
         		//Load the format to memory
         		GetLabelFormatTask labelTask = new GetLabelFormatTask(format);
  					if (appConfig.DocumentCachingEnabled)
         			labelTask.CloseFormatAfterCompletion = false;
         		TaskStatus tStatus = Common.TaskManager.TaskQueue.QueueTaskAndWait(labelTask, Common.TaskTimeout);

               if (tStatus != TaskStatus.Successful)
               {
                  Session["ErrorString"] = FormatTaskErrorMessage(labelTask);
                  Response.Redirect(this.ErrorURL);
                  return;
               }
         		doc.Set(labelTask.LabelFormat);
         	}
         }
      	else
      	   doc = new CurrentFormatDoc(Session,this.ViewState["FormatGUID"].ToString());

      	// Requires the session to already hold a boxed Int32 under this key; it is incremented
      	// before the preview file name is computed from the session.
      	Session["nPreviewNum"]= (Int32)Session["nPreviewNum"] + 1;
      	string FilenamePreview = Common.getPreviewName(appConfig,Session,tempPath);

         // Must run before the preview and print handling below, since those read the format
         // through the panels' shared doc.
         this.UpdatePanelCurrentFormatDoc(doc);

         this.previewPanel.PreviewFilename = FilenamePreview;
         // A new handler is attached on every load because the control tree, and with it this
         // subscription, is rebuilt for each request.
         this.printingPanel.EventPrintComplete += new PrintingPanel.OnPrintingCompleteHandler(this.previewPanel.SetPreviewImagesListener);

         /* Check if the label violates any minimums */
         if (!IsPostBack)
         {
         	string typeString =  String.Empty;
         	Minimum violation = FormatDataValidator.CheckMinimums(doc.Get(),out typeString);
            if (violation != null)
            {
               Page.MaintainScrollPositionOnPostBack = false;
               String errorMessage = String.Format(Resources.resource.Error_MinimumNotMet, violation.CharacterCount, typeString);
               String scriptString = String.Format("OnCheckMinimums(\"{0}\",\"{1}\");", errorMessage, violation.ControlName);
               Page.ClientScript.RegisterStartupScript(GetType(), "CheckMinimums", scriptString, true);

               printingPanel.CancelPrinting();
            }
         }

         /* Load preview images */
         GetLabelFormatTask task = null;
         // When print or preview was pressed, the stored format is refreshed through a new task
         // before the panel acts; a null stored format sends the user to the error page.
         if (printingPanel.IsPrintButtonPressed || printingPanel.IsPrintPreviewButtonPressed)
         {
            LabelFormat format = doc.Get();
            if (format == null)
            {
            	Session["ErrorString"] = Resources.resource.Error_BarTender;
            	Response.Redirect(this.ErrorURL);
               return;
            }

            task = new GetLabelFormatTask(format);
            if (appConfig.DocumentCachingEnabled)
               task.CloseFormatAfterCompletion = false;
            TaskStatus tStatus = Common.TaskManager.TaskQueue.QueueTaskAndWait(task, Common.TaskTimeout);

            if (tStatus != TaskStatus.Successful)
            {
               Session["ErrorString"] = FormatTaskErrorMessage(task);
               Response.Redirect(this.ErrorURL);
               return;
            }
            doc.Set(task.LabelFormat);
         }
         else
         {
         	// Otherwise the preview panel redraws its images from the current format.
         	this.previewPanel.SetPreviewImages();
         }
         if (hasError) Response.Redirect(this.ErrorURL);

         // The mobile separator is always hidden and emptied on this page.
         this.lblMobileSeparator.Visible = false;
         this.lblMobileSeparator.Text = "";

         Common.CreateJavaScriptResourceString(this.Page, this.GetType(), "Error_NoAcrobat",
            Resources.resource.Error_NoAcrobat);
         Common.CreateJavaScriptResourceString(this.Page, this.GetType(), "Error_WebClient",
            Resources.resource.Error_WebClient);
		}

      /// <summary>
      /// Gives all six panels the same CurrentFormatDoc, then updates each visible one and appends
      /// its main div's client ID to the VisiblePanels script array. Registration order (printing,
      /// named data sources, starting position, query prompts, prompts) sets the order of entries
      /// in that array.
      /// </summary>
      private void UpdatePanelCurrentFormatDoc(CurrentFormatDoc currentFormatDoc)
      {
         Config appConfig = (Config)Application["Config"];
         queryPromptsPanel.CurrentFormatDoc = currentFormatDoc;
         promptPanel.CurrentFormatDoc = currentFormatDoc;
         namedDataSourcesPanel.CurrentFormatDoc = currentFormatDoc;
        startingPositionPanel.CurrentFormatDoc = currentFormatDoc;
        printingPanel.CurrentFormatDoc = currentFormatDoc;
        previewPanel.CurrentFormatDoc = currentFormatDoc;

        // Base height of the print area in pixels before the margin is added.
        decimal promptHeight = new decimal(200); 
 
			//Printing
			if (printingPanel.DeterminePanelVisibility())
			{
            printingPanel.UpdateFormatDoc();
            this.Page.ClientScript.RegisterArrayDeclaration("VisiblePanels", "'" + printingPanel.MainVisibleDiv.ClientID + "'");
			}
			//Named Data Sources
			if (namedDataSourcesPanel.DeterminePanelVisibility())
			{
            namedDataSourcesPanel.UpdateFormatDoc();
            this.Page.ClientScript.RegisterArrayDeclaration("VisiblePanels", "'" + namedDataSourcesPanel.MainVisibleDiv.ClientID + "'");
			}
			//Start Position
			if (startingPositionPanel.DeterminePanelVisibility())
			{
            startingPositionPanel.UpdateFormatDoc();
            this.Page.ClientScript.RegisterArrayDeclaration("VisiblePanels", "'" + startingPositionPanel.MainVisibleDiv.ClientID + "'");
				// A visible starting position panel raises the base to 300.
				promptHeight = new decimal(300);
			}
			//Query Prompts
			if (queryPromptsPanel.DeterminePanelVisibility())
			{
            queryPromptsPanel.UpdateFormatDoc();
            this.Page.ClientScript.RegisterArrayDeclaration("VisiblePanels", "'" + queryPromptsPanel.MainVisibleDiv.ClientID + "'");
			}
			//Prompts
			if (promptPanel.DeterminePanelVisibility())
			{
            promptPanel.UpdateFormatDoc();
				decimal currentHeight = promptPanel.GetHeight();
				// The prompt panel's own height wins only if it is larger, so a 420 prompt height
				// gives 420 and a 150 height keeps the current base.
				if (currentHeight > promptHeight) promptHeight = currentHeight;
            this.Page.ClientScript.RegisterArrayDeclaration("VisiblePanels", "'" + promptPanel.MainVisibleDiv.ClientID + "'");
			}
			//Preview Panel
			if (previewPanel.DeterminePanelVisibility())
            previewPanel.UpdateFormatDoc();
			else
			{
				//Try to maintain one column
				this.previewColumn.Style["visibility"] = "hidden";
				this.previewColumn.Style["width"] = "0";
				this.previewColumn.Style["margin-right"] = "0";
			}

        // Adds a 50-pixel margin: with the starting position panel visible and prompts of 420 the
        // print area gets "470px;", and with neither panel raising it, "250px;".
        printArea.Style["min-height"] = (promptHeight + 50).ToString(System.Globalization.CultureInfo.InvariantCulture) + "px;";
      }

      /// <summary>
      /// Detaches the same delegate instances attached in Page_Load so the printing panel does not
      /// keep references to this control after the request.
      /// </summary>
      protected void Page_Unload(object sender, System.EventArgs e)
      {
         printingPanel.PrintErrorChanged -= errorDelegate;
         printingPanel.PrintInfoChanged -= infoDelegate;
      }

		/// <summary>
		/// Always starts with the generic BarTender error; if the task holds an exception, a
		/// details heading and the HTML-encoded exception message are appended after line breaks.
		/// </summary>
		protected string FormatTaskErrorMessage(Task task)
		{
			string errorMessage = Resources.resource.Error_BarTender;
			if (task.Exception != null)
			{
            errorMessage += "<br /><br />" + Resources.resource.Error_BarTender_Details;
            string taskMessage = Server.HtmlEncode(task.Exception.Message);
            errorMessage += "<br />" + taskMessage;
			}

			return errorMessage;
		}

		/// <summary>
		/// Adds the preview popup to this control's tree only when the printing panel supplies one.
		/// </summary>
		protected void BtnPrintPreview_Click(object sender, System.EventArgs e)
		{
			ASPxPopupControl popupWindow = printingPanel.GetPrintPreviewPopup();
			if (popupWindow != null)
				Controls.Add(popupWindow);
		}

		protected void BtnPrint_Click(object sender, System.EventArgs e)
		{
			printingPanel.Print();
		}

		/// <summary>
		/// Full repository path of the matched document; the title shows the display name only when
		/// this is non-empty.
		/// </summary>
		protected string m_sFileName = "";
      private bool hasError = false;
      private WPSDocument m_wpsDocument;
      private string thumbnailPath;
      private string tempPath;
      private string m_errorURL;
      private PanelControl.PrintErrorDelegate errorDelegate;
      private PanelControl.PrintInfoDelegate infoDelegate;

      /// <summary>
      /// Target of every error redirect in this control; it stays null until something assigns it.
      /// </summary>
      public string ErrorURL
      {
         get { return m_errorURL; }
         set { m_errorURL = value; }
      }
   }
