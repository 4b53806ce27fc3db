using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.Repository;
using Path = System.IO.Path;

/// <summary>What the site's pages and panels share: the engine, script helpers, the format list.</summary>
public static class Common
{
    private static readonly object s_sync = new object();

    /// <summary>The engines of the site (started by InitializeBarTenderProcessesForPage).</summary>
    public static TaskManager TaskManager { get; private set; }

    /// <summary>Milliseconds a page waits for an engine task: the PrintTimeout setting.</summary>
    public static int TaskTimeout
    {
        get { return Int32.Parse(ConfigurationManager.AppSettings["PrintTimeout"]); }
    }

    /// <summary>The PDF converter, made on the first PDF print.</summary>
    public static Distiller PDFDistiller { get; set; }

    /// <summary>
    /// Starts the engines on the first page of the application. When they cannot start the error is
    /// kept in Application["ErrorString"] and the browser sent to the error page.
    /// </summary>
    public static void InitializeBarTenderProcessesForPage(HttpResponse response, HttpSessionState session,
        HttpApplicationState application, int processes, int documentCacheLimit)
    {
        lock (s_sync)
        {
            if (TaskManager != null)
                return;
            try
            {
                TaskManager manager = new TaskManager();
                manager.Start(processes);
                TaskManager = manager;
            }
            catch (Exception e)
            {
                application["ErrorString"] = Resources.resource.Error_BarTender + " " + HttpUtility.HtmlEncode(e.Message);
                response.Redirect("~/Error.aspx?showLink=false");
            }
        }
    }

    /// <summary>Declares "var {ID}Id='{ClientID}';" for the page's scripts.</summary>
    public static void CreateJavaScriptControlName(Page page, Type type, Control control)
    {
        page.ClientScript.RegisterClientScriptBlock(type, control.ID + "Id",
            "var " + control.ID + "Id='" + control.ClientID + "';", true);
    }

    /// <summary>Declares a resource text as a script variable of that name.</summary>
    public static void CreateJavaScriptResourceString(Page page, Type type, string name, string value)
    {
        page.ClientScript.RegisterClientScriptBlock(type, "res_" + name, "var " + name + "='" + JavascriptEscape(value) + "';", true);
    }

    /// <summary>Escapes text for a quoted script string.</summary>
    public static string JavascriptEscape(string text)
    {
        StringBuilder escaped = new StringBuilder();
        foreach (char c in text ?? "")
        {
            if (c == '\\' || c == '\'' || c == '"')
                escaped.Append('\\').Append(c);
            else if (c == '\n')
                escaped.Append("\\n");
            else if (c == '\r')
                escaped.Append("\\r");
            else if (c == '<')
                escaped.Append("\\x3C");
            else
                escaped.Append(c);
        }
        return escaped.ToString();
    }

    public static string EscapeURIString(string text)
    {
        return Uri.EscapeDataString(text ?? "");
    }

    /// <summary>
    /// The engine's messages as HTML lines: errors and warnings (then the given text) when errorsOnly,
    /// else the information messages.
    /// </summary>
    public static string GetMessageString(Messages messages, string text, bool errorsOnly)
    {
        StringBuilder result = new StringBuilder();
        foreach (Message message in messages)
        {
            if ((message.Severity != MessageSeverity.Information) == errorsOnly)
                result.Append(HttpUtility.HtmlEncode(message.Text)).Append("<BR />");
        }
        if (errorsOnly && !string.IsNullOrEmpty(text))
            result.Append(HttpUtility.HtmlEncode(text)).Append("<BR />");
        return result.ToString();
    }

    /// <summary>The label formats (*.btw) of the format folder and its sub-folders, each with its thumbnail.</summary>
    public static List<WPSDocument> GetWPSDocumentList(Config config, HttpSessionState session, HttpRequest request,
        string thumbnailPath, string rootPath)
    {
        string folder = Path.GetFullPath(config.FormatFolder.StartsWith("~")
            ? HttpContext.Current.Server.MapPath(config.FormatFolder) : config.FormatFolder).TrimEnd(Path.DirectorySeparatorChar);
        List<WPSDocument> documents = new List<WPSDocument>();
        Repository repository = RepositoryFactory.CreateInstance(folder);
        if (repository != null)
            AddDocuments(repository, folder, folder, config, thumbnailPath, documents);
        return documents;
    }

    private static void AddDocuments(Repository repository, string root, string folder, Config config, string thumbnailPath,
        List<WPSDocument> documents)
    {
        foreach (RepositoryFile file in repository.GetFiles(folder, null))
        {
            if (!file.FullName.EndsWith(".btw", StringComparison.OrdinalIgnoreCase))
                continue;
            WPSDocument document = new WPSDocument(file, root, thumbnailPath, VirtualPathUtility.ToAbsolute(config.ThumbnailFolder));
            document.SaveThumbnail(false, config.Width, config.Height);
            documents.Add(document);
        }
        foreach (RepositoryFolder sub in repository.GetFolders(folder, null))
            AddDocuments(repository, root, sub.FullName, config, thumbnailPath, documents);
    }

    /// <summary>Shows the version of the site.</summary>
    public static void SetVersion(Label label)
    {
        label.Text = String.Format(Resources.resource.Version, Assembly.GetExecutingAssembly().GetName().Version);
    }

    /// <summary>Hides the administration link (divAdmin) where it is not wanted, such as on mobile browsers.</summary>
    public static void HideSiteAdministrationLink(HtmlForm form, Control divAdmin, bool hide)
    {
        divAdmin.Visible = !hide;
    }

    /// <summary>The file of the session's current preview image (a new name for each preview, so no browser shows an old one).</summary>
    public static string getPreviewName(Config config, HttpSessionState session, string tempPath)
    {
        return Path.Combine(tempPath, "preview_" + session.SessionID + "_" + session["nPreviewNum"] + ".png");
    }
}
