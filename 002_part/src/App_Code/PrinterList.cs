using System;
using System.Collections.Generic;
using System.Linq;
using Seagull.BarTender.Print;

/// <summary>
/// The printers a session may print to: the engine's printers that the settings enable, the models
/// (printer drivers) of the server, and the client's own printers that its print client reports
/// (posted to printers.aspx one a line: "NAME\tDRIVER" with models, "NAME" without).
/// </summary>
public class PrinterList
{
    public class PrinterInfo
    {
        public PrinterInfo(string friendlyName, string driverName)
        {
            FriendlyName = friendlyName;
            DriverName = driverName;
        }

        public string FriendlyName { get; private set; }
        public string DriverName { get; private set; }
    }

    private readonly List<PrinterInfo> m_allPrinters = new List<PrinterInfo>();
    private readonly List<PrinterInfo> m_serverPrinters;
    private List<PrinterInfo> m_clientPrinters = new List<PrinterInfo>();

    public PrinterList(Config config)
    {
        foreach (Printer printer in new Printers())
            m_allPrinters.Add(new PrinterInfo(printer.PrinterName, printer.Driver));
        m_serverPrinters = m_allPrinters.FindAll(p => config.GetServerPrinterEnabled(p.FriendlyName));
        DefaultPrinter = config.DefaultPrinter;
    }

    /// <summary>The printer the settings name as default ("" for none).</summary>
    public string DefaultPrinter { get; private set; }

    /// <summary>The models (drivers) of the server's printers.</summary>
    public List<string> Models
    {
        get { return m_serverPrinters.Select(p => p.DriverName).Distinct().ToList(); }
    }

    public List<PrinterInfo> GetServerPrinters()
    {
        return new List<PrinterInfo>(m_serverPrinters);
    }

    /// <summary>The printer named by a list value ("name\nmethod\n..."), or null when it is not known.</summary>
    public PrinterInfo getPrinterFromCommaDelimited(string value)
    {
        if (string.IsNullOrEmpty(value))
            return null;
        string name = value.Replace("\r", "").Split('\n')[0];
        return m_serverPrinters.Concat(m_clientPrinters).FirstOrDefault(p => p.FriendlyName == name)
            ?? (Models.Contains(name) ? new PrinterInfo(name, name) : null);
    }

    /// <summary>The first server printer of that model, "" if none.</summary>
    public string GetPrinterFriendlyName(string modelName)
    {
        PrinterInfo printer = m_serverPrinters.FirstOrDefault(p => p.DriverName == modelName);
        return printer == null ? "" : printer.FriendlyName;
    }

    /// <summary>The engine's printer of the PDF (Distiller) driver, enabled as server printer or not; "" if none.</summary>
    public string GetDistillerPrinterFriendlyName(string driverName)
    {
        PrinterInfo printer = m_allPrinters.FirstOrDefault(p => p.DriverName == driverName);
        return printer == null ? "" : printer.FriendlyName;
    }

    /// <summary>Keeps the client's printers whose model is enabled for client printing.</summary>
    public void SetClientPrintersWithModels(string clientPrinters, Config config)
    {
        m_clientPrinters = Lines(clientPrinters).Select(l => l.Split('\t'))
            .Where(f => f.Length > 1 && config.GetClientModelEnabled(f[1]))
            .Select(f => new PrinterInfo(f[0], f[1])).ToList();
    }

    /// <summary>Keeps all the client's printers when the settings allow the client's other printers.</summary>
    public void SetClientPrintersWithoutModels(string clientPrinters, Config config)
    {
        m_clientPrinters = config.HasClientPrinters
            ? Lines(clientPrinters).Select(l => new PrinterInfo(l.Split('\t')[0], "")).ToList()
            : new List<PrinterInfo>();
    }

    /// <summary>The kept client printers, one a line: "NAME\tDRIVER".</summary>
    public string GetClientPrinterString()
    {
        return string.Join("\n", m_clientPrinters.Select(p => p.FriendlyName + "\t" + p.DriverName).ToArray());
    }

    /// <summary>The enabled model of the client printer of that name among the posted ones ("NAME\tDRIVER" lines), "" if none.</summary>
    public string FindMatchingFriendlyName(string printerName, string clientPrinters, Config config)
    {
        string[] printer = Lines(clientPrinters).Select(l => l.Split('\t')).FirstOrDefault(f => f[0] == printerName && f.Length > 1);
        return printer != null && config.GetClientModelEnabled(printer[1]) ? printer[1] : "";
    }

    private static IEnumerable<string> Lines(string text)
    {
        return (text ?? "").Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
