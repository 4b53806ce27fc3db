using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class PrintPreviewPopup : CulturePage
{
    protected string m_sessionID;
    protected string m_formatGuid;
    protected string m_tempPath;
    protected string m_displayName;
    protected string[] m_previewFilenames;

    /// <summary>
    /// Each missing input returns early: no FID, no Name, no Config, no temp folder, or no preview
    /// files. The navigation buttons and header are then left unset.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        m_sessionID = Session.SessionID;
        m_formatGuid = Request.QueryString.Get("FID");
        m_displayName = Request.QueryString.Get("Name");

        if (String.IsNullOrEmpty(m_sessionID) || String.IsNullOrEmpty(m_formatGuid) || String.IsNullOrEmpty(m_displayName))
            return;

        Config config = (Config)Application["Config"];
        if (config == null)
            return;

        // TempFolder is a virtual path, mapped here to the physical folder that holds the preview
        // images.
        m_tempPath = Server.MapPath(config.TempFolder);

        if (!Directory.Exists(m_tempPath))
            return;

        Common.CreateJavaScriptControlName(Page, GetType(), imagePreview);
        Common.CreateJavaScriptControlName(Page, GetType(), txtPageNumber);
        Common.CreateJavaScriptControlName(Page, GetType(), btnFirstPage);
        Common.CreateJavaScriptControlName(Page, GetType(), btnPreviousPage);
        Common.CreateJavaScriptControlName(Page, GetType(), btnNextPage);
        Common.CreateJavaScriptControlName(Page, GetType(), btnLastPage);

        // Previews are matched by session and format, e.g. session "abc", FID "f1" matches
        // abc_f1_1.png and abc_f1_2.png. The last number is the page.
        string filter = String.Format("{0}_{1}_*.png", m_sessionID, m_formatGuid);
        m_previewFilenames = Directory.GetFiles(m_tempPath, filter);

        if (m_previewFilenames.Length == 0)
            return;

        ProcessPreviewFileNameArray();

        // Name comes from the query string, so it is HTML-encoded before going into the header.
        printPreviewHeaderText.Text = String.Format(Resources.resource.PrintPreviewTitle, HttpUtility.HtmlEncode(m_displayName));

        int numPages = m_previewFilenames.Length;

        txtPageNumber.Text = "1";
        lblTotalPages.Text = String.Format(Resources.resource.OfTotal, numPages.ToString());
        Page.ClientScript.RegisterHiddenField("hfCurrentPageNumber", "1");
        // totalPages is declared as a script variable for client-side page navigation.
        Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "initialVars", "var totalPages=" + numPages.ToString() + "", true);
        imagePreview.Attributes["onload"] = "UpdateImageSize()";

        //first page and previous page should both be disabled at all times when the popup is loaded. (done either by the server or by the script via UpdateNavigation)
        btnFirstPage.Style["background-image"] = "url('images/arrowfirst_disabled.png');";
        btnPreviousPage.Style["background-image"] = "url('images/arrowprev_disabled.png');";

        //Use the script to disable the Previous Page and First Page buttons when the html body for this page loads since their urls are already set to be disabled via the style at this point.
        //This is preferred to prevent client errors disabling control.
        Page.ClientScript.RegisterStartupScript(this.GetType(), "InitDisableFirstPreviousButtons", "getElement(btnFirstPageId).disabled = true;getElement(btnPreviousPageId).disabled = true;", true);

        //Program the server to check if there is more than one page in the print preview popup.
        if (m_previewFilenames.Length > 1)
        {
            // With more than one page, Next and Last start enabled. With one page, all four
            // buttons start disabled.
            btnNextPage.Style["background-image"] = "url('images/arrownext.png');";
            btnLastPage.Style["background-image"] = "url('images/arrowlast.png');";
            btnNextPage.Enabled = true;
            btnLastPage.Enabled = true;
        }
        else
        {
            btnNextPage.Style["background-image"] = "url('images/arrownext_disabled.png');";
            btnLastPage.Style["background-image"] = "url('images/arrowlast_disabled.png');";
            btnNextPage.Enabled = false;
            btnLastPage.Enabled = false;
        }

        //This java script will be ran when the body of the html loads.  It will call NavigateTo(1) to load the first preview in the image slot that was rendered on the server
        //It also wires up UpdateImageSize to be ran every time the window is resized
        Page.ClientScript.RegisterStartupScript(this.GetType(), "imageResize", "NavigateTo(1);window.onresize=function(){UpdateImageSize();};", true);
    }

    //This will take an array of file names that were generated by bartender print preview formatter and reorder them based on their page/page number.
    protected void ProcessPreviewFileNameArray()
    {
        // Files are placed by the page number in their names rather than in the order GetFiles
        // returns them, e.g. "..._3.png" goes into slot 2.
        string[] newFileNames = new string[m_previewFilenames.Length];
        string baseURL = Server.MapPath("~");

        for (int i = 0; i < m_previewFilenames.Length; ++i)
        {
            string previewFName = m_previewFilenames[i];

            // Strip the extension, then keep the text after the last underscore: "abc_f1_12.png"
            // gives "12".
            int extIx = previewFName.LastIndexOf('.');
            if (extIx > 0)
                previewFName = previewFName.Substring(0, extIx);

            int ix = previewFName.LastIndexOf('_');
            if (ix > 0 && previewFName.Length > ix)
                previewFName = previewFName.Substring(ix + 1);

            // Removing the physical site root and flipping backslashes gives a site-relative URL,
            // e.g. root "C:\site\" and "C:\site\temp\x_1.png" give "temp/x_1.png".
            string filename = m_previewFilenames[i].Replace(baseURL, "").Replace('\\', '/');
            if (filename.StartsWith("/"))
                filename = filename.Substring(1);

            // Page numbers must run from 1 to the file count. A non-numeric suffix throws
            // FormatException, and a number outside that range throws IndexOutOfRangeException.
            int index = Int32.Parse(previewFName);
            newFileNames[index - 1] = filename;
        }

        // Write out the image list into a javascript array
        foreach (string file in newFileNames)
            Page.ClientScript.RegisterArrayDeclaration("PreviewFilenames", "\"" + file + "\"");

        // From here on, index 0 holds page 1.
        m_previewFilenames = newFileNames;
    }
}
