/*
 * Turns web.config appSettings into typed settings. The constructor reads each key through Text,
 * Flag, Number or List, and these fall back to the given default only when the key is absent. A
 * value that is present but does not parse throws from the constructor: a flag other than true or
 * false, a non-numeric number, or an unknown print client. The two printer lists stay private and
 * are answered through the Has…Enabled and Get…Enabled queries.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;

/// <summary>
/// The site's settings, read once from web.config's appSettings when the application starts
/// (Global.Application_Start keeps it in Application["Config"]).
/// </summary>
public class Config
{
    private readonly List<string> m_clientModels;
    private readonly List<string> m_serverPrinters;

    public Config()
    {
        FormatFolder = Text("FormatFolder", "~/formats/");
        TempFolder = Text("TempFolder", "~/temp/");
        ThumbnailFolder = Text("ThumbnailFolder", "~/thumbnails/");
        PrinterFile = Text("PrinterFile", "WPSPrint");
        PdfFile = Text("PdfFile", "WPSPdf");
        ServerPrintingMethod = Text("ServerPrintingMethod", "asynch");
        AcrobatPrinterDriverName = Text("AcrobatPrinterDriverName", "AdobePS Acrobat Distiller");
        DefaultPrinter = Text("DefaultPrinter", "");
        // Case is ignored, so "activex" or "java" also work; a name outside None, ActiveX and Java
        // throws.
        PrintClient = (PrintClientType)Enum.Parse(typeof(PrintClientType), Text("PrintClient", "ActiveX"), true);
        // Both lists are ';'-separated, so "A;B;" gives two entries, because empty items from
        // doubled or trailing semicolons are dropped.
        m_serverPrinters = List("ServerPrinters");
        m_clientModels = List("ClientModels");

        IsServerPrintEnabled = Flag("ServerPrint", true);
        IsClientPrintEnabled = Flag("ClientPrint", false);
        IsDirectPortEnabled = Flag("DirectPort", false);
        IsPDFEnabled = Flag("PDF", true);
        HasClientPrinters = Flag("ClientPrinters", false);
        COMPrintingEnabled = Flag("COMPrinting", false);
        LPTPrintingEnabled = Flag("LPTPrinting", false);
        TCPPrintingEnabled = Flag("TCPPrinting", false);
        SaveIfSerialized = Flag("SaveIfSerialized", true);
        SaveIfChanged = Flag("SaveIfChanged", false);
        ShowPrintConfirmation = Flag("ShowPrintConfirmation", true);
        DocumentCachingEnabled = Flag("DocumentCaching", false);
        ShowFormatName = Flag("ShowFormatName", true);

        MaxPreviewResolution = Number("MaxPreviewResolution", 96);
        MaxNumberOfPrintPreviewImages = Number("MaxNumberOfPrintPreviewImages", 10);
        Width = Number("ThumbnailWidth", 160);
        Height = Number("ThumbnailHeight", 120);
        NumBtProcesses = Number("NumBtProcesses", 2);
        DocumentCacheLimit = Number("DocumentCacheLimit", 20);
    }

    /// <summary>The folder of label formats (virtual, or a full path).</summary>
    public string FormatFolder { get; private set; }
    public string TempFolder { get; private set; }
    public string ThumbnailFolder { get; private set; }
    public string PrinterFile { get; private set; }
    public string PdfFile { get; private set; }
    public string ServerPrintingMethod { get; private set; }
    public string AcrobatPrinterDriverName { get; private set; }
    public string DefaultPrinter { get; private set; }
    public PrintClientType PrintClient { get; private set; }

    public bool IsServerPrintEnabled { get; private set; }
    public bool IsClientPrintEnabled { get; private set; }
    public bool IsDirectPortEnabled { get; private set; }
    public bool IsPDFEnabled { get; private set; }
    public bool HasClientPrinters { get; private set; }
    public bool COMPrintingEnabled { get; private set; }
    public bool LPTPrintingEnabled { get; private set; }
    public bool TCPPrintingEnabled { get; private set; }
    public bool SaveIfSerialized { get; private set; }
    public bool SaveIfChanged { get; private set; }
    public bool ShowPrintConfirmation { get; private set; }
    public bool DocumentCachingEnabled { get; private set; }
    public bool ShowFormatName { get; private set; }

    public int MaxPreviewResolution { get; private set; }
    public int MaxNumberOfPrintPreviewImages { get; private set; }
    public int Width { get; private set; }
    public int Height { get; private set; }
    public int NumBtProcesses { get; private set; }
    public int DocumentCacheLimit { get; private set; }

    /// <summary>Whether any printer model is enabled for client and direct-port printing.</summary>
    public bool HasClientModelsEnabled
    {
        // Any entry counts, whether or not such a model exists on a client.
        get { return m_clientModels.Count > 0; }
    }

    /// <summary>Whether any server printer is enabled ("*" enables them all).</summary>
    public bool HasServerModelsEnabled
    {
        // A list holding only "*" counts too, since the wildcard is a single entry.
        get { return m_serverPrinters.Count > 0; }
    }

    public bool GetClientModelEnabled(string modelName)
    {
        // Exact, case-sensitive match of the driver name; unlike server printers, "*" is not a
        // wildcard here.
        return m_clientModels.Contains(modelName);
    }

    public bool GetServerPrinterEnabled(string printerName)
    {
        // A "*" anywhere in ServerPrinters enables every name; otherwise the match is exact and
        // case-sensitive.
        return m_serverPrinters.Contains("*") || m_serverPrinters.Contains(printerName);
    }

    private static string Text(string key, string absent)
    {
        // Only a missing key gets the default; a key set to "" returns "", so a folder stays empty
        // and a Flag or Number of "" throws.
        return ConfigurationManager.AppSettings[key] ?? absent;
    }

    private static bool Flag(string key, bool absent)
    {
        // The default is passed as text ("True" or "False"), so absent and present keys take the
        // same parse; Boolean.Parse ignores case and surrounding spaces but throws on "1" or
        // "yes".
        return Boolean.Parse(Text(key, absent.ToString()));
    }

    private static int Number(string key, int absent)
    {
        // Invariant culture on both sides lets the default, such as "20", parse back on any server
        // culture; "20.5" or "" throws.
        return Int32.Parse(Text(key, absent.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
    }

    private static List<string> List(string key)
    {
        return new List<string>(Text(key, "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
    }
}
